/*
 * Drives a built level through Host.Step frame by frame and checks what the player scripts leave
 * behind: positions, velocities, animator states, audio play counts, tongue line renderers and
 * texts. Each Step advances Time.time by 0.02 s and holds exactly the keys passed for that frame,
 * so Hold(n, keys) is n × 0.02 s of play with those keys down. Since GetButtonDown is true only on
 * a frame where the key is held and was not held the frame before, tests insert key-free frames to
 * turn a held key into a fresh press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Singletons, Input and Time are static: one test at a time, and the level is destroyed after each.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of this class for each test, so every test starts on a freshly
    /// built level, and Dispose clears it afterwards.
    /// </summary>
    private readonly Level level = Level.Build();

    public void Dispose()
    {
        Level.Clear();
    }

    private Vector3 PlayerPosition => level.Player.transform.position;

    private void Hold(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            // Passing the same array every frame keeps the keys held; only the first frame of the
            // loop reports them as pressed down.
            Host.Step(keys);
        }
    }

    // Puts the player on the floor at x, as if it had walked there.
    private void Teleport(float x)
    {
        level.Player.transform.position = new Vector3(x, 0.5f, 0f);
        // Two frames with no keys let FixedUpdate, the physics step with its triggers, and Update
        // run at the new position before the test reads anything.
        Hold(2);
    }

    /// <summary>
    /// Host.Scene keeps every object made, so this counts the explosion clones spawned since the
    /// level was built, not just the live ones.
    /// </summary>
    private int Explosions => Host.Scene.Count(o => o.name == "ExplosionSang(Clone)");

    [Fact]
    public void RunGoesRightThenTurnsAndGoesLeft()
    {
        Hold(20, "Right");
        Assert.True(PlayerPosition.x > 2f);
        Assert.Equal("Player_run", level.PlayerAnim.currentState);

        float x = PlayerPosition.x;
        // Ten frames, 0.2 s, of Left.
        Hold(10, "Left");
        Assert.Equal(-1f, level.Player.transform.localScale.x);
        Assert.True(PlayerPosition.x < x - 0.5f);
    }

    [Fact]
    public void JumpRisesAndLandsOnceAndHoldingJumpGoesHigher()
    {
        var states = new List<string>();
        // Runs 60 frames (1.2 s) with Jump held for the first heldFrames of them, returns the
        // highest y reached, and appends each animator state that differs from the last one
        // recorded.
        float Peak(int heldFrames)
        {
            float peak = PlayerPosition.y;
            for (int i = 0; i < 60; i++)
            {
                Host.Step(i < heldFrames ? new[] { "Jump" } : new string[0]);
                peak = Math.Max(peak, PlayerPosition.y);
                if (states.LastOrDefault() != level.PlayerAnim.currentState) states.Add(level.PlayerAnim.currentState);
            }
            return peak;
        }

        Hold(2);
        float held = Peak(40);
        // The list holds changes only, so this means one jump, one fall and one landing across the
        // whole 60 frames.
        Assert.Equal(new[] { "Player_jump", "Player_fall", "Player_idle" }, states);
        Assert.True(level.Movement.IsGrounded);
        // Peak(3) starts from the landing left by Peak(40), and a 3-frame tap must peak at least
        // 0.5 below the 40-frame hold.
        Assert.True(Peak(3) < held - 0.5f);

        Hold(10, "Jump");
        // The empty frame releases Jump so the next frame reads as a new press, and the assert
        // bounds the upward speed that follows.
        Hold(1);
        Hold(2, "Jump");
        Assert.True(level.Movement.Rb.velocity.y < 10f);
    }

    [Fact]
    public void DashGoesAtDashSpeedThenWaitsForGroundAfterCooldown()
    {
        Hold(2);
        Hold(1, "Dash");
        // The frame after the press is where the dash state, velocity, animation and single sound
        // play are checked.
        Hold(1);
        Assert.Equal(PlayerMovement.PlayerStateGlobal.Dash, level.Movement.currentPlayerStateGlobal);
        Assert.Equal(new Vector2(level.Abilities.DashSpeed, 0f), level.Movement.Rb.velocity);
        Assert.Equal("Player_dash", level.PlayerAnim.currentState);
        Assert.Equal(1, level.DashAudio.playCount);

        Hold(10);
        Assert.Equal(PlayerMovement.PlayerStateGlobal.Normal, level.Movement.currentPlayerStateGlobal);
        Assert.InRange(PlayerPosition.x, 3.9f, 5f);

        // Pressed again 11 frames after the first dash: state stays Normal and the sound count
        // stays at 1.
        Hold(1, "Dash");
        Hold(1);
        Assert.Equal(PlayerMovement.PlayerStateGlobal.Normal, level.Movement.currentPlayerStateGlobal);
        Assert.Equal(1, level.DashAudio.playCount);

        Hold(30);
        // After 30 more frames a press plays the dash sound a second time.
        Hold(1, "Dash");
        Assert.Equal(2, level.DashAudio.playCount);
    }

    [Fact]
    public void LedgeIsGrabbedThenDroppedWithoutRegrabThenClimbed()
    {
        Hold(60, "Right");
        Hold(40, "Jump");
        Hold(1);
        Assert.Equal(PlayerMovement.PlayerStateGlobal.OnLedge, level.Movement.currentPlayerStateGlobal);
        Assert.Equal("Player_ledgeIdle", level.PlayerAnim.currentState);
        Assert.Equal(6f, level.LedgeGrabPoint.position.x, 0.01f);
        Assert.Equal(2f, level.LedgeGrabPoint.position.y, 0.05f);

        // Down and Jump pressed together on the same frame while hanging on the ledge.
        Hold(1, "Down", "Jump");
        Hold(10);
        Assert.Equal(PlayerMovement.PlayerStateGlobal.Normal, level.Movement.currentPlayerStateGlobal);

        // Twenty idle frames, then the same jump again, a release, and a fresh Jump press while
        // hanging.
        Hold(20);
        Hold(40, "Jump");
        Hold(1);
        Hold(1, "Jump");
        Assert.Equal("Player_ledgeClimb", level.PlayerAnim.currentState);
        Hold(30);
        Assert.True(level.Movement.IsGrounded);
        Assert.True(PlayerPosition.x > 6f && PlayerPosition.y > 2f);
    }

    [Fact]
    public void PreventLeftTongueStopsLeftAndDashLeft()
    {
        Teleport(17f);
        Hold(10, "Left");
        var preventLeft = level.Tongues[1];
        Assert.False(level.Abilities.CanMoveLeft);
        Assert.True(level.MindControlText.gameObject.activeSelf);
        Assert.Equal("Impossible de se déplacer vers la gauche!", level.MindControlText.text);
        Assert.True(preventLeft.GetComponent<LineRenderer>().enabled);
        Assert.Equal(1, level.GrabAudio.playCount);

        float x = PlayerPosition.x;
        Hold(10, "Left");
        Hold(1, "Dash");
        Hold(5);
        // Exact equality: neither Left nor a Dash press may move the player at all.
        Assert.Equal(x, PlayerPosition.x);
        Assert.Equal(0, level.DashAudio.playCount);
    }

    [Fact]
    public void NothingTongueCatchesOnlyOnceWokenAndForceRightWalksThePlayer()
    {
        var nothing = level.Tongues[0].GetComponent<LineRenderer>();
        Teleport(12f);
        Assert.False(nothing.enabled);
        Teleport(15f);
        // The first visit to x = 12 leaves the tongue disabled; only after passing x = 15 does a
        // return to 12 enable it.
        Teleport(12f);
        Assert.True(nothing.enabled);
        Assert.Equal("Trigger_GoWaking", level.Tongues[0].GetComponent<Animator>().lastTrigger);

        Teleport(21f);
        float x = PlayerPosition.x;
        Hold(10);
        Assert.True(level.Abilities.IsMovingAutoRight);
        Assert.True(PlayerPosition.x > x + 0.5f);
        Assert.Equal("Player_walk", level.PlayerAnim.currentState);
    }

    [Fact]
    public void LightFreesThePlayerAndPutsGroupZeroToSleep()
    {
        Teleport(15f);
        Hold(25, "Right");
        Assert.True(level.Abilities.CanMoveLeft && level.Abilities.CanMoveRight);
        Assert.False(level.Abilities.IsMovingAutoLeft || level.Abilities.IsMovingAutoRight);
        Assert.False(level.MindControlText.gameObject.activeSelf);
        Assert.All(level.Tongues.Take(2), t => Assert.Equal("Trigger_GoSleep", t.GetComponent<Animator>().lastTrigger));
        Assert.False(level.Tongues[1].GetComponent<LineRenderer>().enabled);

        // Coming back to x = 15 after the sleep sets the group-one tongue's trigger to waking
        // again.
        Teleport(15f);
        Assert.Equal("Trigger_GoWaking", level.Tongues[1].GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void FlowerEatsThePlayer()
    {
        Teleport(21f);
        // Seventy frames, 1.4 s, standing at x = 21 with no keys.
        Hold(70);
        Assert.False(level.Player.activeSelf);
        Assert.Equal(1, Explosions);
        Assert.Equal("Trigger_mange", level.FlowerAnim.lastTrigger);
    }

    [Fact]
    public void BramblesKillThePlayer()
    {
        Hold(70, "Left");
        Assert.False(level.Player.activeSelf);
        Assert.Equal(1, Explosions);
    }

    [Fact]
    public void SignShowsItsTipOnlyWhileThePlayerIsAtIt()
    {
        Hold(20, "Right");
        Assert.True(level.SignText.gameObject.activeSelf);
        Assert.Equal(Level.Tip, level.SignText.text);
        Hold(30, "Right");
        Assert.False(level.SignText.gameObject.activeSelf);
    }

    [Fact]
    public void DeactivatorObjectIsInactiveOnceTheLevelStarts()
    {
        Assert.False(Host.Scene.Single(o => o.name == "Deactivator").activeSelf);
    }
}

public class ErrorPathTests : IDisposable
{
    public void Dispose()
    {
        Level.Clear();
    }

    [Fact]
    public void ScriptsThrowWhenTheirPartsAreMissing()
    {
        var tongue = Level.Tongue("Langue", 0f, 2, GlobalParameters.TypeLangue.Nothing);
        // Assert.Throws<Exception> matches only the exact type, and Host.Call passes script
        // exceptions through unwrapped, so the message is the script's own.
        Assert.Equal("_numGroup inconnu!", Assert.Throws<Exception>(() => tongue.gameObject.SetActive(true)).Message);

        Assert.Equal("goText introuvable!", Assert.Throws<Exception>(() => new GameObject("Panneau").AddComponent<Panneau_Tips>()).Message);

        // Components are added while the object is inactive, so the throw is expected from
        // SetActive(true), not from AddComponent.
        var player = new GameObject("Player");
        player.SetActive(false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerMovement>();
        Assert.Throws<Exception>(() => player.SetActive(true));
    }
}
