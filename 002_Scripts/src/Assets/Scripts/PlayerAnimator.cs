/*
 * Each enum member's name is passed as a string to the Animator's Play, so every name must match
 * an Animator state exactly; PlayerMovement.instance's controller is used rather than one on this
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMovement))]
public class PlayerAnimator : MonoBehaviour
{
    public enum AnimationState
    {
        //Normal
        Player_idle,
        Player_run,
        Player_walk,
        Player_jump,
        Player_fall,
        Player_ledgeIdle,
        Player_ledgeClimb,

        Player_dash
    }

    public void ChangeAnimationState(PlayerAnimator.AnimationState newState)
    {
        PlayerMovement.instance.PlayerAnimationController.Play(newState.ToString());
    }
}
