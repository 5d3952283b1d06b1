/*
 * Turns text input into simulation steps. After Level.Build it lists every object's start position
 * and whether it is active. Then, for each valid line, it calls Host.Step once per frame with the
 * same keys held and prints one Status line read from the references the Level kept. Malformed
 * lines go to standard error and are not played.
 */
using System;
using System.Linq;
using UnityEngine;

// The host's part of playing: loads the level, then reads one line a step, `KEYS [FRAMES]`, from standard input,
// holds those keys for those frames and prints what happened.
public static class Program
{
    private static readonly string[] keyNames = { "Left", "Right", "Up", "Down", "Jump", "Dash" };

    public static void Main()
    {
        var level = Level.Build();
        foreach (var o in Host.Scene)
        {
            Console.WriteLine($"{o.name} {Show(o.transform.position)} {(o.activeInHierarchy ? "active" : "inactive")}");
        }

        string line;
        // number counts every line read, skipped ones included, so error messages match the
        // input's line numbers.
        for (int number = 1; (line = Console.ReadLine()) != null; number++)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A lone "-" holds no keys for the frames. "Right+Jump 10" holds Right and Jump for 10
            // steps, which is 0.2 s of game time.
            string[] keys = words.Length > 0 && words[0] != "-" ? words[0].Split('+') : new string[0];
            int frames = 1;
            if (words.Length == 0 || words.Length > 2 || keys.Except(keyNames).Any() || words.Length == 2 && (!int.TryParse(words[1], out frames) || frames < 1))
            {
                Console.Error.WriteLine($"line {number} skipped, not `KEYS [FRAMES]`: {line}");
                continue;
            }
            for (int i = 0; i < frames; i++)
            {
                // Every step holds the same keys, so GetButtonDown is true only in the first of
                // these frames, and only if the previous line's last step did not hold that key.
                Host.Step(keys);
            }
            Console.WriteLine(Status(level));
        }
    }

    private static string Status(Level level)
    {
        var movement = level.Movement;
        var abilities = level.Abilities;
        string tongues = string.Join(", ", level.Tongues.Select(t => $"{t.gameObject.name} line {(t.GetComponent<LineRenderer>().enabled ? "on" : "off")} {t.GetComponent<Animator>().lastTrigger ?? "-"}"));
        return $"t={Time.time:0.00} pos {Show(level.Player.transform.position)} vel {Show(movement.Rb.velocity)} {movement.currentPlayerStateGlobal} {level.PlayerAnim.currentState}"
            + $" {(movement.IsGrounded ? "grounded" : "in air")} facing {(movement.IsFacingRight ? "right" : "left")}"
            + $" | CanMoveLeft={abilities.CanMoveLeft} CanMoveRight={abilities.CanMoveRight} IsMovingAutoLeft={abilities.IsMovingAutoLeft} IsMovingAutoRight={abilities.IsMovingAutoRight}"
            + $" | mind control \"{level.MindControlText.text}\" {Shown(level.MindControlText)} | sign \"{level.SignText.text}\" {Shown(level.SignText)}"
            + $" | {tongues} | flower {level.FlowerAnim.lastTrigger ?? "-"} | player {(level.Player.activeSelf ? "active" : "inactive")}"
            + $" | explosions {Host.Scene.Count(o => o.name.EndsWith("(Clone)"))} | sounds dash {level.DashAudio.playCount} grab {level.GrabAudio.playCount}";
    }

    private static string Shown(Component text)
    {
        return text.gameObject.activeSelf ? "shown" : "hidden";
    }

    private static string Show(Vector2 v)
    {
        return $"({v.x:0.00}, {v.y:0.00})";
    }
}
