/*
 * Holds the player's movement state: a global state field, a normal sub-state that starts at Fall,
 * and a nullable ledge sub-state that EndGrabLedge sets back to null. Grabbing a ledge makes the
 * Rigidbody2D kinematic, and ending the grab makes it dynamic again. The mind-control methods
 * forward to the PlayerAbilities on the same object. A static instance lets other scripts such as
 * LedgeGrabBehaviour reach it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// handles the movement of the main character, based upon its abilities & equipment.
/// must be disactivate dependent on a specific context.
/// </summary>
public partial class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;
    #region "FSM"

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

    public enum PlayerStateDash
    {
        Dash,
    }

    public enum PlayerStateOnLedge
    {
        ledgeIdle,
        ledgeClimb
    }

    public PlayerStateGlobal currentPlayerStateGlobal;
    #endregion

    #region "CachedComponents"
    public Rigidbody2D Rb;
    PlayerAnimator playerAnimator;
    #endregion

    #region "val getter"
    /// <summary>
    /// Looks up PlayerCollisions among the children on every read, so the result reflects that
    /// component's current flag.
    /// </summary>
    public bool IsGrounded
    { 
        get
        {
            return base.GetComponentInChildren<PlayerCollisions>().isGrounded;
        }
    }

    /// <summary>
    /// Facing right is stored directly as the sprite's flipX flag: true reads as facing right, and
    /// setting the property writes flipX.
    /// </summary>
    public bool IsFacingRight
    { 
        get
        {
            //attention id : gauche = 1 droite : -1 .....
            return mSprite.flipX == true;
        }
        set
        {
            // on inverse le contraire

            //https://docs.unity3d.com/ScriptReference/SpriteRenderer-flipX.html
            mSprite.flipX = value == true;
        }
    }
    #endregion

    public void SetStateNormal(PlayerStateNormal _state)
    {
        _currentPlayerStateNormal = _state;
    }

    private PlayerStateNormal _currentPlayerStateNormal = PlayerStateNormal.Fall;

    #region "ledge grab"

    /// <summary>
    /// Making the body kinematic stops gravity and forces from moving it while hanging; the grabbed
    /// tile position is not used here.
    /// </summary>
    public void ChangeGrabLedge(Vector3 _grabbedTileWorldPosition)
    {
        _currentPlayerStateLedge = PlayerStateOnLedge.ledgeIdle;
        Rb.bodyType = RigidbodyType2D.Kinematic;
    }

    public void EndGrabLedge()
    {
        _currentPlayerStateLedge = null;
        Rb.bodyType = RigidbodyType2D.Dynamic;
    }

    //teleporte la personne apres son action climb
    public void TeleportPlayerAfterClimb()
    {
        // Shifts by one TileSize opposite to the facing: at x = 100, facing right moves the body
        // to x = 84 and facing left moves it to x = 116.
        if(IsFacingRight)
        {
            this.Rb.position = new Vector2(this.Rb.transform.position.x - GlobalParameters.TileSize, this.Rb.transform.position.y);
        }
        else
        {
            this.Rb.position = new Vector2(this.Rb.transform.position.x + GlobalParameters.TileSize, this.Rb.transform.position.y);
        }
    }
    #endregion
    

    //==================================================================================================================
    //mind control des lagues

    private PlayerStateOnLedge? _currentPlayerStateLedge;

    public void AppliquerPreventMoveLeft()
    {
        base.GetComponent<PlayerAbilities>().SetPreventMoveLeft();
    }

    public void AppliquerPreventMoveRight()
    {
        base.GetComponent<PlayerAbilities>().SetPreventMoveRight();
    }

    public void AppliquerMoveLeftAuto()
    {
        base.GetComponent<PlayerAbilities>().SetMoveLeftAuto();
    }


    public void AppliquerMoveRightAuto()
    {
        base.GetComponent<PlayerAbilities>().SetMoveRightAuto();
    }

    public void AnnulerMindControl()
    {
        base.GetComponent<PlayerAbilities>().ResetMindControl();
    }

    /// <summary>
    /// Only clears the mind-control flags, through AnnulerMindControl.
    /// </summary>
    public void Tuer()
    {
        AnnulerMindControl();
    }



    #region "Particules"
    private bool mIsGroundedLastFrame;

    public void PlayGrabAudio()
    {
        AudioManager.Instance.Play(AudioManager.SoundName.Effect_Character_GrabLedge);
    }

    #endregion
}
