/*
 * Holds the player's global state (Normal, OnLedge, Dash) and drives the matching animations,
 * ledge-grab positioning and mind-control cancel. Normal sub-states only change the animation
 * while the global state is Normal. Grabbing a ledge freezes the Rigidbody2D, snaps the player to
 * an offset from the grabbed tile and stores that point in grabPosition. Ending the grab restores
 * rotation-only freezing and zeroes velocity, and TeleportPlayerAfterClimb then lifts the player
 * above the stored point.
 */
using UnityEngine;

public partial class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;


    //State
    [SerializeField] public Rigidbody2D Rb;

    //States
    public PlayerStateGlobal currentPlayerStateGlobal;
    public enum PlayerStateGlobal
    {
        Normal,
        OnLedge,
        Dash
    }

    public enum PlayerStateNormal
    {
        Idle,
        Run,
        Walk,
        Jump,
        Fall
    }

    public enum PlayerStateOnLedge
    {
        ledgeIdle,
        ledgeClimb
    }

    public enum PlayerStateDash
    {
        Dash
    }

    public bool IsGrounded
    {
        get
        {
            // Casts from the transform's pivot, so the 3-unit reach must cover the distance from
            // the pivot to the feet; the hit converts to true when any collider on the ground
            // layer is found.
            return Physics2D.Raycast(this.transform.position, Vector2.down, 3f, Gameplay.instance.groundLayer);
        }
    }

    public bool IsFacingRight
    {
        get
        {
            // Uses an exact comparison, so any x scale other than exactly 1, including 2 or 0.5,
            // reads as facing left.
            return transform.localScale.x == 1;
        }
        set
        {
            // Replaces the whole scale with (±1, 1, 1), discarding any other y or z scale.
            if (value)
                transform.localScale = new Vector3(1, 1, 1);
            else transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    
    public void SetStateNormal(PlayerStateNormal _state)
    {
        // Ignored while on a ledge or dashing, so Normal animations never override those states.
        if (PlayerMovement.instance.currentPlayerStateGlobal != PlayerMovement.PlayerStateGlobal.Normal)
        {
            return;
        }
        PlayerAnimator.AnimationState animToPlay = PlayerAnimator.AnimationState.Player_idle;

        switch (_state)
        {
            case PlayerStateNormal.Idle:
                animToPlay = PlayerAnimator.AnimationState.Player_idle;
                break;

            case PlayerStateNormal.Run:
                animToPlay = PlayerAnimator.AnimationState.Player_run;
                break;
            case PlayerStateNormal.Walk:
                animToPlay = PlayerAnimator.AnimationState.Player_walk;
                break;

            case PlayerStateNormal.Jump:
                animToPlay = PlayerAnimator.AnimationState.Player_jump;
                break;

            case PlayerStateNormal.Fall:
                animToPlay = PlayerAnimator.AnimationState.Player_fall;
                break;
        }
        PlayerAnimationController.Play(animToPlay.ToString());
    }

    public void ChangeGrabLedge(Vector3 _grabbedTileWorldPosition)
    {
        currentPlayerStateGlobal = PlayerStateGlobal.OnLedge;

        // Assigning FreezePosition locks both axes and drops the rotation freeze; EndGrabLedge
        // restores FreezeRotation.
        this.Rb.constraints = RigidbodyConstraints2D.FreezePosition;

        float facingDirection = IsFacingRight ? 1f : -1f;
        const float xOffset = 2f;
        const float yOffset = 9.2f;

        // Example, facing right with the tile at (100, 50): x = 100 - 16*1*2*0.5 = 84 and y = 50 +
        // 16*9.2*0.5 = 123.6, one tile behind and 4.6 tiles above the tile.
        grabPosition = new Vector3(
            _grabbedTileWorldPosition.x - (GlobalParameters.TileSize * facingDirection * xOffset * 0.5f),
            _grabbedTileWorldPosition.y + (GlobalParameters.TileSize * yOffset * 0.5f),
            0);

        transform.position = new Vector3(grabPosition.x, grabPosition.y, 0);

        Debug.Log("Grab -> "+ _grabbedTileWorldPosition);

        PlayerAnimator.AnimationState animToPlay = PlayerAnimator.AnimationState.Player_ledgeIdle;
        PlayerAnimationController.Play(animToPlay.ToString());
        SoundManager.instance.PlaySFX(SoundManager.instance.PlayerGrabLedge, 1, false);
    }

    public void EndGrabLedge()
    {
        currentPlayerStateGlobal = PlayerStateGlobal.Normal;
        this.Rb.constraints = RigidbodyConstraints2D.FreezeRotation;

        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        // Starts the release from rest.
        this.Rb.velocity = new Vector3(0, 0, 0);

        PlayerAnimationController.ResetTrigger("StartClimb");
        // StartClimb and canRepop are Animator parameters, so their names must match the
        // controller.
        PlayerAnimationController.SetBool("canRepop", true);
    }

    public void TeleportPlayerAfterClimb()
    {
        const float yOffset = 8.4f;
        // Example: a grabPosition.y of 123.6 gives 123.6 + 16*8.4*0.5 = 190.8, 4.2 tiles higher,
        // and x stays at the grab x. This relies on an earlier ChangeGrabLedge having set
        // grabPosition.
        transform.position = new Vector3(grabPosition.x, grabPosition.y + GlobalParameters.TileSize * yOffset * 0.5f, 0);
    }

    public void AppliquerPreventMoveLeft()
    {
    }

    public void AppliquerPreventMoveRight()
    {
    }

    public void AppliquerMoveLeftAuto()
    {
    }

    public void AppliquerMoveRightAuto()
    {
    }

    public void AnnulerMindControl()
    {
        // Goes through the IsMC setter, so the reset hook and the off sound both run.
        PlayerAbilities.IsMC = false;
    }

    public void Tuer()
    {
        // Delegates to the player held by Gameplay.
        Gameplay.instance.player.Tuer();
    }

    public void PlayGrabAudio()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.PlayerGrabLedge, 1, false);
    }
}
