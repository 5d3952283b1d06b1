/*
 * Keeps the player's jump and dash counters, the dash timing and the mind-control flags that
 * PlayerMovement reads each frame. Jumps refill to one while grounded and drop to zero in the air.
 * The dash refills to one only when dash is owned and the half-second cooldown started by
 * StartDash has ended. Each mind-control setter first calls ResetMindControl, so only one
 * restriction is active at a time. It then blocks or forces a direction and shows its message on a
 * world text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PlayerAbilities : MonoBehaviour
{
    [Header("Abilities States")]
    [SerializeField] private bool hasDash;
    public bool CanMoveLeft;
    public bool CanMoveRight;

    public bool IsMovingAutoLeft;
    public bool IsMovingAutoRight;

    [Header("Jump")]
    [SerializeField] private int jumpCount;
    const int simple_jump_qte = 1;

    [Header("Dash")]
    [SerializeField] private AudioSource dashAudio;
    const int maxDash_qte = 1;
    [SerializeField] private int dashCount;
    private float dashStartTime;
    [SerializeField] private float dashDuration = 0.1f;
    public float DashSpeed = 40f;
    private float dashCD = .5f;
    private bool canRecoverDash = true; 

    private bool isMC;
    /// <summary>
    /// The setter also shows or hides the message text, so textMindControl must be assigned before
    /// IsMC is set.
    /// </summary>
    public bool IsMC
    {
        get
        {
            return isMC;
        }
        set
        {
            isMC = value;
            if (value)
            {
                textMindControl.gameObject.SetActive(true);
            } else
            {
                textMindControl.gameObject.SetActive(false);
            }
        }
    }
    [SerializeField] private TextMeshPro textMindControl;

    private void Awake() {
        hasDash = true;

        CanMoveLeft = true;
        CanMoveRight = true;

        IsMovingAutoLeft = false;
        IsMovingAutoRight = false;

        textMindControl.gameObject.SetActive(false);
    }

    #region Jump Things
    public bool HasJumpAvailable()
    {
        return jumpCount > 0;
    }

    public void UseJump()
    {
        jumpCount--;
    }

    /// <summary>
    /// Sets the count to zero rather than subtracting one. PlayerMovement calls this on every
    /// airborne physics step, so jumps can only start from the ground.
    /// </summary>
    public void Reduce1MaxJump()
    {
        jumpCount = 0;
    }

    public void ResetJumpCount()
    {
        jumpCount = simple_jump_qte;
    }
    #endregion

    #region Dash Things
    public bool HasDashAvailable()
    {
        return dashCount > 0;
    }

    public void UseDash()
    {
        dashCount--;
        dashAudio.Play();
    }

    public void ResetDashCount()
    {
        // No refill happens during the cooldown. A dash used on the ground is therefore not
        // refilled until 0.5 s after it started, even though the ground check runs every physics
        // step.
        if (!hasDash || !canRecoverDash) return;
        dashCount = maxDash_qte;
    }


    public void StartDash()
    {
        dashStartTime = Time.time;
        // Restarting the coroutine makes the cooldown count from the newest dash.
        StopCoroutine(nameof(DashCD));
        StartCoroutine(nameof(DashCD));
    }

    public bool DashComplete()
    {
        // Example: with dashStartTime 2.0 and dashDuration 0.1, the dash is complete from time 2.1
        // onward.
        return Time.time >= dashDuration + dashStartTime;
    }

    private IEnumerator DashCD()
    {
        canRecoverDash = false;
        yield return new WaitForSeconds(dashCD);
        canRecoverDash = true;
    }
    #endregion

    #region Player Mind Control Things
    public void ResetMindControl()
    {
        CanMoveLeft = true;
        CanMoveRight = true;

        IsMovingAutoLeft = false;
        IsMovingAutoRight = false;

        IsMC = false;

        // The message is replaced here, but IsMC = false has just hidden the text, so it is not
        // visible.
        textMindControl.SetText("Est libre!");
    }

    public void SetPreventMoveLeft()
    {
        ResetMindControl();

        CanMoveLeft = false;

        IsMC = true;

        textMindControl.SetText("Impossible de se déplacer vers la gauche!");
    }

    public void SetPreventMoveRight()
    {
        ResetMindControl();

        CanMoveRight = false;

        IsMC = true;

        textMindControl.SetText("Impossible de se déplacer vers la droite!");
    }

    public void SetMoveRightAuto()
    {
        ResetMindControl();

        // Forced movement to the right also blocks left input. PlayerMovement then raises the
        // horizontal input to at least 0.5.
        CanMoveLeft = false;

        IsMovingAutoRight = true;

        IsMC = true;

        textMindControl.SetText("Se déplace tout seul à droite!");
    }

    public void SetMoveLeftAuto()
    {
        ResetMindControl();

        IsMovingAutoLeft = true;

        // Forced movement to the left blocks right input in the same way, and the input is lowered
        // to at most -0.5.
        CanMoveRight = false;

        IsMC = true;
    
        textMindControl.SetText("Se déplace tout seul à gauche!");
    }
    #endregion
}
