/*
 * Plays the animator state whose name matches an AnimationState value and restarts it from its
 * first frame every time. The ledge-climb state is the one exception with follow-up work. After
 * playing it, a coroutine waits one frame so the animator reports the climb clip, then waits that
 * clip's length. Once the wait ends, PlayerMovement is set back to falling and the player is moved
 * to the climb teleport point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PlayerMovement))]
public class PlayerAnimator : MonoBehaviour
{
    public enum AnimationState
    {
        Player_idle,
        Player_run,
        Player_walk,
        Player_jump,
        Player_fall,
        Player_ledgeIdle,
        Player_ledgeClimb,
        Player_dash
    }

    [SerializeField]
    private Animator animator;

    private PlayerMovement playerMovement;

    private void Awake()
    {
        playerMovement = GetComponent<PlayerMovement>();
    }

    public void ChangeAnimationState(AnimationState newState)
    {
        // Layer -1 with a normalized time of 0 restarts the state from the start. The enum names
        // must match the animator state names exactly.
        animator.Play(newState.ToString(), -1, 0f);

        switch (newState)
        {
            case AnimationState.Player_idle:
            case AnimationState.Player_run:
            case AnimationState.Player_walk:
            case AnimationState.Player_jump:
            case AnimationState.Player_fall:
            case AnimationState.Player_ledgeIdle:
            case AnimationState.Player_dash:
                break;
            case AnimationState.Player_ledgeClimb:
                StopCoroutine(nameof(LedgeClimb_Completed));
                StartCoroutine(nameof(LedgeClimb_Completed));
                break;
        }
    }

    private IEnumerator LedgeClimb_Completed()
    {
        // The wait lets the animator switch to the climb state, so the length read next is the
        // climb clip's length and not the previous clip's.
        yield return new WaitForEndOfFrame();

        float _animDelay = animator.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(_animDelay);



        // EndGrabLedge runs first and switches back to Normal/Fall. Only then is the player
        // teleported onto the ledge top.
        playerMovement.EndGrabLedge();
        playerMovement.TeleportPlayerAfterClimb();
    }
}
