/*
 * Tracks the player's jump and dash use against the caps in Gameplay, runs the timed dash, and
 * applies movement restrictions and mind-control toggles. Each use raises a counter, and a use is
 * available while the counter is below the cap; the reset methods zero the counters. A dash sets
 * IsDashing, then after TimePerDash seconds clears it and returns PlayerMovement's global state to
 * Normal. The restriction setters change the local flags and forward to PlayerMovement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PlayerAbilities : MonoBehaviour
{
    public bool CanMoveLeft = true;
    public bool CanMoveRight = true;
    public bool IsMovingAutoLeft = false;
    public bool IsMovingAutoRight = false;
    public float DashSpeed;

    public bool IsMC
    {
        get
        {
            return isMC;
        }
        set
        {
            // Setting true plays the on sound and then runs the control hook; setting false resets
            // first. Both run even when the value does not change.
            isMC = value;
            if (isMC)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.MindControlOn, 1, false);
                ChangeWhenEnemyControl();
            }
            else
            {
                ResetMindControl();
                SoundManager.instance.PlaySFX(SoundManager.instance.MindControlOff, 1, false);
            }

        }
    }

    public bool HasJumpAvailable()
    {
        // Example: with maxJump 2 and JumpCount 1 this is true; after UseJump, 2 > 2 is false
        // until ResetJumpCount.
        return Gameplay.instance.maxJump > JumpCount;
    }

    public void UseJump()
    {
        JumpCount++;
    }

    public void Reduce1MaxJump()
    {
        // Lowers the cap on Gameplay itself, so every later HasJumpAvailable check sees it, and
        // nothing here restores it.
        Gameplay.instance.maxJump--;
    }

    public void ResetJumpCount()
    {
        JumpCount = 0;
    }

    public bool HasDashAvailable()
    {
        return Gameplay.instance.maxDash > DashCount;
    }

    public void UseDash()
    {
        DashCount++;
    }

    public void ResetDashCount()
    {
        DashCount = 0;
    }

    public void StartDash()
    {
        IsDashing = true;
        StartCoroutine(StartDashTimer());
    }

    public bool DashComplete()
    {
        return IsDashing == false;
    }

    IEnumerator StartDashTimer()
    {
        // Read once when the dash starts, so changing TimePerDash mid-dash does not affect this
        // dash.
        float TimePerDash = Gameplay.instance.TimePerDash;

        yield return new WaitForSeconds(TimePerDash);

        IsDashing = false;
        // Sets Normal unconditionally, even if the global state changed during the dash.
        PlayerMovement.instance.currentPlayerStateGlobal = PlayerMovement.PlayerStateGlobal.Normal;
    }

    void ChangeWhenEnemyControl() //When a player is controled by an enemy
    {
    }

    public void ResetMindControl() //When player stop being controlled by an enemy
    {
    }

    public void SetPreventMoveLeft()
    {
        CanMoveLeft = false;
        PlayerMovement.instance.AppliquerPreventMoveLeft();
    }

    public void SetPreventMoveRight()
    {
        CanMoveRight = false;
        PlayerMovement.instance.AppliquerPreventMoveRight();
    }

    public void SetMoveRightAuto()
    {
        IsMovingAutoRight = true;
        PlayerMovement.instance.AppliquerMoveRightAuto();
        // Auto-moving right also blocks leftward movement.
        CanMoveLeft = false;
    }

    public void SetMoveLeftAuto()
    {
        IsMovingAutoLeft = true;
        PlayerMovement.instance.AppliquerMoveLeftAuto();
        CanMoveRight = false;
    }
}
