/*
 * Plays animator states by name: ChangeAnimationState passes the enum member's name to
 * Animator.Play, so each AnimationState member must match a state name in the controller.
 */
using UnityEngine;
using UnityEngine.UI;


//basic generic self explanatory script to handle player animations

[RequireComponent(typeof(PlayerMovement))]
public class PlayerAnimator : MonoBehaviour
{
    Animator anim;

    PlayerMovement movementController;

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

    Sprite mySprite;

    public void ChangeAnimationState(AnimationState newState)
    {
        anim.Play(newState.ToString());
    }
}
