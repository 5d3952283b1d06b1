/*
 * Tracks remaining jumps and dashes as counters on Character, each checked against and refilled
 * from its default. It also holds four movement flags: two that block a direction and two that
 * force automatic movement. The Set methods only raise flags, so they pile up until
 * ResetMindControl clears all four at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// handles multi jumps, dash count, etc
/// </summary>
public partial class PlayerAbilities : MonoBehaviour
{
    /// <summary>
    /// override on create/destroy when possessing
    /// </summary>
    public bool IsMC 
    { 
        get; 
        set;
    } = false;

    #region move direction preventions
    public bool CanMoveLeft = true;
    public bool CanMoveRight = true;

    //gestion des plateformes
    public bool IsMovingAutoLeft = false;
    public bool IsMovingAutoRight = false;
    #endregion

   
    /// <summary>
    /// Both the default and the current count must be positive; with a default of 2, two UseJump
    /// calls leave 0, and this returns false until ResetJumpCount.
    /// </summary>
    public bool HasJumpAvailable()
    {
        return Character.Jump_AvailablelCountDefault > 0 
            && Character.Jump_AvailableCount > 0;
    }

    public void UseJump()
    {
        Character.Jump_AvailableCount--;
    }

    /// <summary>
    /// Lowers only the default; the current count keeps its value until the next ResetJumpCount
    /// copies the new default in.
    /// </summary>
    public void Reduce1MaxJump()
    {
        Character.Jump_AvailablelCountDefault--;
    }

    public void ResetJumpCount()
    {
        Character.Jump_AvailableCount = Character.Jump_AvailablelCountDefault;
    }

    public bool HasDashAvailable()
    {
        return Character.Dash_AvailablelCountDefault > 0 
            && Character.Dash_AvailableCount > 0;
    }

    /// <summary>
    /// Decrements with no lower bound; HasDashAvailable treats any value at or below zero as none
    /// left.
    /// </summary>
    public void UseDash()
    {
        Character.Dash_AvailableCount--;
    }

    public void ResetDashCount()
    {
        Character.Dash_AvailableCount = Character.Dash_AvailablelCountDefault;
    }

    //==================================================================================================
   
    #region "DASH"

    public float DashSpeed = 10f;

    public void StartDash()
    {
        StartCoroutine(dashCoroutine());
    }

    public bool DashComplete()
    {
        return this.isDashing == false;
    }
        
    /// <summary>
    /// Waits 0.12 seconds of real time, unaffected by Time.timeScale.
    /// </summary>
    private IEnumerator dashCoroutine()
    {
        yield return new WaitForSecondsRealtime(0.12f);
        StopCoroutine(dashCoroutine());
    }
    
    #endregion

    //met des annulators pour pas pouvoir aller dans une direction ----------------------------------------------------------

    public void ResetMindControl()
    {
        CanMoveLeft = true;
        CanMoveRight = true; ;

        IsMovingAutoLeft = false;
        IsMovingAutoRight = false;
    }

    public void SetPreventMoveLeft()
    {
        CanMoveLeft = false;
    }

    public void SetPreventMoveRight()
    {
        CanMoveRight = false;
    }

    public void SetMoveRightAuto()
    {
        IsMovingAutoRight = true;
    }

    public void SetMoveLeftAuto()
    {
        IsMovingAutoLeft = true;
    }
}
