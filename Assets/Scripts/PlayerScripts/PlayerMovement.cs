/*
 * Runs the player controller as a two-level state machine: a global state (Normal, OnLedge, Dash),
 * each with its own sub-state, where every sub-state change plays one animation through
 * PlayerAnimator. Update reads input, applies the mind-control limits from PlayerAbilities,
 * handles dash and ledge decisions, and picks the Normal animations. FixedUpdate refreshes the
 * grounded flag and the jump and dash counts, then applies the physics of the current global
 * state. Dash requests are cleared at the end of each Update. Jump requests are cleared after each
 * FixedUpdate, so a press seen in Update survives until the next physics step. LedgeGrabBehaviour
 * and PlayerAnimator drive the ledge states, and tongue enemies reach PlayerAbilities through the
 * Appliquer methods.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class PlayerMovement : MonoBehaviour
{
    // Singleton
    public static PlayerMovement instance;

    #region Enums
    /// <summary>
    /// The global state chooses the FixedUpdate branch. Dash has no Update behaviour, and only
    /// Normal picks its animation every frame.
    /// </summary>
    public enum PlayerStateGlobal { Normal, OnLedge, Dash}
    public enum PlayerStateNormal { Idle, Run, Walk, Jump, Fall}
    public enum PlayerStateOnLedge { ledgeIdle, ledgeClimb }
    public enum PlayerStateDash { Dash }
    #endregion 

    #region Settings Things

    [Header("Settings")]
    [SerializeField] private float movementSpeed;
    [SerializeField] private float jumpForce;
    [SerializeField] private float fallMultiplier;
    [SerializeField] private float lowJumpMultiplier;

    [SerializeField] private LayerMask groundMask;
    [SerializeField] private BoxCollider2D groundCheckCollider2d;

    [SerializeField] private AudioSource grabAudio;
    #endregion

    #region Private Stuff

    private PlayerAnimator playerAnimator;
    private LedgeGrabBehaviour ledgeGrabBehaviour;
    private PlayerAbilities playerAbilities;

    /// <summary>
    /// Rb is public because LedgeGrabBehaviour reads its vertical velocity to detect falling.
    /// </summary>
    public Rigidbody2D Rb;
    /// <summary>
    /// The gravity scale is saved once and restored on every Normal physics step, because the ledge
    /// and dash states set gravity to zero.
    /// </summary>
    private float defaultGravityScale;

    #endregion

    #region Player States Things
    // Implémentation des différents etats du joueur

    // Global
    [SerializeField] private Transform teleportPointAfterClimb;
    [SerializeField] private Transform ledgeGrabPoint;
    /// <summary>
    /// currentPlayerStateGlobal is public so LedgeGrabBehaviour can allow grabs only in the Normal
    /// state.
    /// </summary>
    public PlayerStateGlobal currentPlayerStateGlobal = PlayerStateGlobal.Normal;

    // State Normal
    private PlayerStateNormal currentPlayerStateNormal = PlayerStateNormal.Idle;

    // State On Ledge
    private PlayerStateOnLedge currentPlayerStateOnLedge = PlayerStateOnLedge.ledgeIdle;

    // State Dash
    private PlayerStateDash currentPlayerStateDash = PlayerStateDash.Dash;

    #endregion

    #region Movement Stuff
    // La direction horizontale
    private float currentInputX;

    // La direction verticale
    private float currentInputY;

    // Demande de saut
    private bool askToJump = false;

    // Le bouton sauter est toujours pressé même 
    // après avoir jumped, plusieurs buttonPress.
    private bool jumpBtnStillPressed;

    // Demande de Dash
    private bool askToDash = false;
    #endregion

    /// <summary>
    /// A second instance returns before AwakeContinue, so it never gets its component references.
    /// </summary>
    private void Awake() {
        if(instance != null)
        {
            Debug.LogWarning("More than one instance of PlayerMovement found !");
            return;
        }
        instance = this;

        AwakeContinue();
    }

    /// <summary>
    /// IsGrounded is written only in FixedUpdate, from the ground-check collider.
    /// </summary>
    public bool IsGrounded { get; private set; }

    public bool IsFacingRight { get; set; }

    // Fonctions appelées dans le AWAKE
    private void AwakeContinue()
    {
        IsFacingRight = true;
        Rb = GetComponent<Rigidbody2D>();
        defaultGravityScale = Rb.gravityScale;

        // Throws at startup so that a missing teleport point fails early and not when the first
        // climb ends.
        if (teleportPointAfterClimb == null) throw new System.Exception("Il manque le point de teleportation du personnage apres le Climb 'teleportPointAfterClim'");

        playerAnimator = GetComponent<PlayerAnimator>();
        ledgeGrabBehaviour = GetComponent<LedgeGrabBehaviour>();
        playerAbilities = GetComponent<PlayerAbilities>();
    }

    private void Update()
    {
        // The order matters: inputs are filtered first, then used for decisions and animations,
        // and the dash request is dropped last.
        GetPlayerInputs();
        PlayerBehavior();
        PlayerAnimationLogic();
        ResetPlayerInputsForUpdate();
    }

    #region Player Inputs & Behaviour

    private void GetPlayerInputs()
    {
        // Inputs
        currentInputX = Input.GetAxisRaw("Horizontal");

        // && binds tighter than ||, so input is zeroed when it points left while left is blocked,
        // or right while right is blocked. Example: -1 with CanMoveLeft false becomes 0.
        if(currentInputX < 0f && !playerAbilities.CanMoveLeft || currentInputX > 0f && !playerAbilities.CanMoveRight) currentInputX = 0f;

        // Forced movement pulls the input to at least half speed in the forced direction. Example
        // when forced left: 0 becomes -0.5, -1 stays -1, and +1 was already zeroed above because
        // right is blocked.
        if (playerAbilities.IsMovingAutoLeft) currentInputX = currentInputX > -0.5f ? -0.5f : currentInputX;
        else if (playerAbilities.IsMovingAutoRight) currentInputX = currentInputX < 0.5f ? 0.5f : currentInputX;


        currentInputY = Input.GetAxisRaw("Vertical");

        jumpBtnStillPressed = Input.GetButton("Jump");
        // The request stays set until Saut or the ledge logic uses it, or until the end of the
        // next FixedUpdate.
        if (Input.GetButtonDown("Jump")) askToJump = true;

        if (Input.GetButtonDown("Dash"))
        {
            askToDash = true;
            // A dash toward a blocked direction is refused, judged by the way the player faces.
            if (!playerAbilities.CanMoveLeft && !IsFacingRight) askToDash = false;
            if (!playerAbilities.CanMoveRight && IsFacingRight) askToDash = false;
        }
    }

    private void PlayerBehavior()
    {
        // Dash has no case here, so jump and dash requests are ignored during a dash.
        switch (currentPlayerStateGlobal)
        {
            case PlayerStateGlobal.Normal:
                PlayerBehaviorNormal();
                break;
            case PlayerStateGlobal.OnLedge:
                PlayerBehaviorOnLedge();
                break;
        }
    }

    #endregion

    #region Player Animation Logic
    // Affectation du state animation dans les classes SetState...
    private void PlayerAnimationLogic()
    {
        // Ledge and dash animations are set once when their state is entered, so only Normal is
        // handled every frame.
        switch (currentPlayerStateGlobal)
        {
            case PlayerStateGlobal.Normal: 
                PlayerAnimationNormal();
                break;
        }
    }
    #endregion

    #region Player Inputs Reset

    private void ResetPlayerInputsForUpdate()
    {
        askToDash = false;
    }

    /// <summary>
    /// The jump request is cleared after physics, so a press in the air is dropped at the next step
    /// and is not buffered until landing.
    /// </summary>
    private void ResetPlayerInputsForFixedUpdate()
    {
        askToJump = false;
    }
    #endregion

    // Les actions physiques
    private void FixedUpdate()
    {
        // The ground check runs before the state physics so that Saut sees the jump count
        // refreshed in the same step.
        if(groundCheckCollider2d.IsTouchingLayers(groundMask))
        {
            IsGrounded = true;
            playerAbilities.ResetJumpCount();
            playerAbilities.ResetDashCount();
        }
        else
        {
            IsGrounded = false;
            // Being airborne zeroes the jump count, which is why jumping needs ground contact.
            playerAbilities.Reduce1MaxJump();
        }

        switch (currentPlayerStateGlobal)
        {
            case PlayerStateGlobal.Normal:
                FixedUpdateStateNormal();
                break;
            case PlayerStateGlobal.OnLedge:
                FixedUpdateStateOnLedge();
                break;
            case PlayerStateGlobal.Dash:
                FixedUpdateStateDash();
                break;
            // The default case only throws if a new global state is added without its own physics
            // branch.
            default:
                throw new System.Exception("PlayerGlobalState inconnu!");
        }

        ResetPlayerInputsForFixedUpdate();
    }

    #region State Specific Physics
    private void FixedUpdateStateNormal()
    {
        // Gravity is restored here each step, undoing the zero gravity set by the ledge or dash
        // states.
        Rb.gravityScale = defaultGravityScale;

        DeplacementLateral();
        Saut();
        AppliquerGravityEtJumpShades();
    }

    private void FixedUpdateStateOnLedge()
    {
        // Velocity and gravity stay at zero for the whole time on the ledge, including the climb
        // animation.
        Rb.velocity = Vector2.zero;
        Rb.gravityScale = 0f;
    }

    private void FixedUpdateStateDash()
    {
        // The dash is horizontal only, with gravity removed. Example: with DashSpeed 40 and
        // dashDuration 0.1, the player covers about 4 units.
        Rb.velocity = Vector2.zero;
        Rb.gravityScale = 0f;

        if(IsFacingRight) Rb.velocity = new Vector2(playerAbilities.DashSpeed, 0f);
        else Rb.velocity = new Vector2(-playerAbilities.DashSpeed, 0f);

        if (playerAbilities.DashComplete())
        {
            // The player goes back to Normal Idle. On the next frame PlayerAnimationNormal picks
            // the proper Normal sub-state from input and velocity.
            SetStateNormal(PlayerStateNormal.Idle);
        }
    }
    #endregion

    #region Player Physics Things

    private void DeplacementLateral()
    {
        // Se deplacer à gauche/droite
        Rb.velocity = new Vector2(currentInputX * movementSpeed, Rb.velocity.y);
    }

    private void Saut()
    {
        if(playerAbilities.HasJumpAvailable() && askToJump)
        {
            playerAbilities.UseJump();
            askToJump = false;
            // This replaces the whole velocity, including the horizontal part DeplacementLateral
            // just set, so this physics step is a purely vertical launch.
            Rb.velocity = Vector2.up * jumpForce;
        }
    }

    // Applique la gravité normalement
    // Si le joueur saute, on applique un gravité plus faible.
    private void AppliquerGravityEtJumpShades()
    {
        if(Rb.velocity.y < 0) // Le joueur fall
        {
            // Extra gravity is added on top of the Rigidbody's own gravity while falling. Example:
            // with gravity -9.81, fallMultiplier 1.5 and a step of 0.02 s, vertical speed drops a
            // further 0.294 each step.
            Rb.velocity += Vector2.up * Physics2D.gravity.y * fallMultiplier * Time.fixedDeltaTime;
        }
        else if (Rb.velocity.y > 0 && !jumpBtnStillPressed) // Le joueur saute avec un mini jump
        {
            // Releasing jump while still rising adds lowJumpMultiplier gravity, which cuts the
            // jump short.
            Rb.velocity += Vector2.up * Physics2D.gravity.y * lowJumpMultiplier * Time.fixedDeltaTime;
        }
    }
    #endregion

    #region Player States Things

    private void PlayerBehaviorNormal()
    {
        // The dash needs both a request this frame and a charge; using the charge also plays the
        // dash sound.
        if (askToDash && playerAbilities.HasDashAvailable())
        {
            askToDash = false;
            playerAbilities.UseDash();
            SetStateDash(PlayerStateDash.Dash);
        }
    }

    private void PlayerBehaviorOnLedge()
    {
        if (currentPlayerStateOnLedge == PlayerStateOnLedge.ledgeIdle)
        {
            // Le joueur appuye sur jump pour ledge climb, il a grabbed par défaut deja.
            if (askToJump)
            {
                askToJump = false;
                
                // Up or no vertical input starts the climb. Holding down drops the player and
                // starts the regrab cooldown so the same ledge is not caught again at once.
                if(currentInputY >= 0)
                {
                    SetStateOnLedge(PlayerStateOnLedge.ledgeClimb);
                }
                else
                {
                    EndGrabLedge();
                    ledgeGrabBehaviour.BeginCantGrabForDuration();
                }

            }
        }
    }

    #endregion

    private void ChangeAnimation(PlayerAnimator.AnimationState _state)
    {
        playerAnimator.ChangeAnimationState(_state);
    }

    #region State Normal Things

    // Gêre les animations pendant le state normal
    private void PlayerAnimationNormal()
    {
        CheckFlipAnimation();

        if (IsGrounded)
        {
            // With no horizontal input on the ground, the player is idle.
            if(currentInputX == 0)
            {
                SetStateNormal(PlayerStateNormal.Idle);
            }
            else
            {
                // Forced movement from a tongue shows the walk animation instead of run.
                if(playerAbilities.IsMovingAutoLeft || playerAbilities.IsMovingAutoRight)
                {
                    SetStateNormal(PlayerStateNormal.Walk);
                }
                else
                {
                    // In this case the state is left unchanged instead of switching to Run.
                    if (!playerAbilities.CanMoveLeft && currentInputX < 0) return;
                    SetStateNormal(PlayerStateNormal.Run);
                }
            }
        }
        else
        {
            if (Rb.velocity.y > 0) // Monte Sauf vers le haut
            {
                SetStateNormal(PlayerStateNormal.Jump);
            }
            else if (Rb.velocity.y < 0) // Fall, tombe vers le bas
            {
                SetStateNormal(PlayerStateNormal.Fall);
            }
        }
    }

    // Flip the sprite
    private void CheckFlipAnimation()
    {
        // Flips when the input points opposite to the way the sprite faces.
        if (currentInputX > 0 && !IsFacingRight || currentInputX < 0 && playerAbilities.CanMoveLeft && IsFacingRight)
            CorrectFlipAnimation();
    }

    // Flip the sprite
    private void CorrectFlipAnimation()
    {
        IsFacingRight = !IsFacingRight;
        Vector3 scale = gameObject.transform.localScale;
        // Negating the x scale mirrors the object and any children along with the sprite.
        scale.x *= -1;
        gameObject.transform.localScale = scale;
    }

    #endregion

    #region Reset & Change ... STATE
    private void SetStateGlobal(PlayerStateGlobal _state)
    {
        // The assignment is skipped only when both the current and new state are Normal.
        if (currentPlayerStateGlobal == _state && currentPlayerStateGlobal == PlayerStateGlobal.Normal)
            return;
        currentPlayerStateGlobal = _state;
    }

    public void SetStateNormal(PlayerStateNormal _state)
    {
        // The early return stops the animation from restarting every frame, since
        // ChangeAnimationState always plays from the first frame.
        if (currentPlayerStateNormal == _state && currentPlayerStateGlobal == PlayerStateGlobal.Normal) 
            return;
        SetStateGlobal(PlayerStateGlobal.Normal);

        currentPlayerStateNormal = _state;
        switch (currentPlayerStateNormal)
        {
            case PlayerStateNormal.Idle:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_idle);
                break;
            case PlayerStateNormal.Run:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_run);
                break;
            case PlayerStateNormal.Walk:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_walk);
                break;
            case PlayerStateNormal.Jump:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_jump);
                break;
            case PlayerStateNormal.Fall:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_fall);
                break;
            default:
                throw new System.Exception("currentPlayerNormalState Inconnu!");
        }

    }

    private void SetStateOnLedge(PlayerStateOnLedge _state)
    {
        // An early return here as well avoids restarting the ledge animation when the same OnLedge
        // sub-state is set again.
        if (currentPlayerStateOnLedge == _state && currentPlayerStateGlobal == PlayerStateGlobal.OnLedge) return;
        SetStateGlobal(PlayerStateGlobal.OnLedge);

        currentPlayerStateOnLedge = _state;
        switch (currentPlayerStateOnLedge)
        {
            case PlayerStateOnLedge.ledgeIdle:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_ledgeIdle);
                break;
            case PlayerStateOnLedge.ledgeClimb:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_ledgeClimb);
                break;
            default:
                throw new System.Exception("currentPlayerOnLedgeState Inconnu!");
        }
    }

    private void SetStateDash(PlayerStateDash _state)
    {
        if (currentPlayerStateDash == _state && currentPlayerStateGlobal == PlayerStateGlobal.Dash) return;
        SetStateGlobal(PlayerStateGlobal.Dash);

        currentPlayerStateDash = _state;
        switch (currentPlayerStateDash)
        {
            case PlayerStateDash.Dash:
                ChangeAnimation(PlayerAnimator.AnimationState.Player_dash);
                // StartDash records the start time checked by DashComplete and starts the dash
                // cooldown.
                playerAbilities.StartDash();
                break;
            default:
                throw new System.Exception("currentPlayerStateDash Inconnu!");
        }
    }

    public void ChangeGrabLedge(Vector3 _grabbedTileWorldPosition)
    {
        // Entering the ledge state first means the next FixedUpdate holds the player in place with
        // zero gravity.
        SetStateOnLedge(PlayerStateOnLedge.ledgeIdle);
        Rb.velocity = Vector2.zero;
        // The player moves so that ledgeGrabPoint lands on the grab position. Example: player at
        // (10,5), grab point at (10.4,5.8), tile point (11,6) gives a new position of (10.6,5.2).
        gameObject.transform.position = _grabbedTileWorldPosition + (gameObject.transform.position - ledgeGrabPoint.position);
    }

    public void EndGrabLedge()
    {
        // Used both when the player drops from a ledge and when a climb finishes.
        SetStateNormal(PlayerStateNormal.Fall);
    }

    public void TeleportPlayerAfterClimb()
    {
        // The player jumps straight to the teleport point's current world position, with no
        // movement in between.
        gameObject.transform.position = teleportPointAfterClimb.position;
    }
    #endregion

    #region EnemyLangues Things
    public void AppliquerPreventMoveLeft()
    {
        playerAbilities.SetPreventMoveLeft();
    }

    public void AppliquerPreventMoveRight()
    {
        playerAbilities.SetPreventMoveRight();
    }

    public void AppliquerMoveLeftAuto()
    {
        playerAbilities.SetMoveLeftAuto();
    }

    public void AppliquerMoveRightAuto()
    {
        playerAbilities.SetMoveRightAuto();
    }

    /// <summary>
    /// Called when the player touches a Lumiere, clearing every direction limit and forced
    /// movement.
    /// </summary>
    public void AnnulerMindControl()
    {
        playerAbilities.ResetMindControl();
    }
    #endregion

    #region Destroy Player
    public void Tuer()
    {
        // Instantiate particules explosion sang

        Instantiate(PrefabManager.instance.GetParticles_ExplosionSang(), transform.position, Quaternion.identity);
        // Deactivating the object stops its updates, but the static instance still refers to it.
        gameObject.SetActive(false);
    }
    #endregion

    public void PlayGrabAudio()
    {
        grabAudio.Play();
    }
}
