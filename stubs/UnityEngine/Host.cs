// Stand-in for the Unity player's loop and for UnityEngine's Time, Input, Debug, WaitForSeconds and
// WaitForEndOfFrame. Host is this stand-in's own: the level that is loaded and the call that plays one frame.
// It is not Unity and holds none of Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Every object of the level, in the order they were made.
        public static readonly List<GameObject> Scene = new List<GameObject>();

        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        // One frame of one fixed step, with these keys held: FixedUpdate, physics and triggers, Update, coroutines.
        public static void Step(params string[] heldKeys)
        {
            Input.Hold(heldKeys);
            Time.time += Time.fixedDeltaTime;
            Send("FixedUpdate");
            Physics2D.Simulate(Time.fixedDeltaTime);
            Send("Update");
            foreach (var routine in Coroutines.Where(r => r.resumeAt <= Time.time).ToList())
            {
                if (Coroutines.Contains(routine)) Resume(routine);
            }
        }

        // Calls a component's method by name, as Unity calls its messages; the script's exceptions go through as they are.
        internal static object Call(Component target, string method, params object[] args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Message(string method, Collider2D to, Collider2D other)
        {
            foreach (var c in to.gameObject.components.ToList())
            {
                if (c is MonoBehaviour && to.gameObject.activeInHierarchy) Call(c, method, other);
            }
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits in game time, anything else until the end of the frame.
        internal static void Resume(Coroutine routine)
        {
            if (!routine.body.MoveNext())
            {
                Coroutines.Remove(routine);
                return;
            }
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        private static void Send(string method)
        {
            foreach (var c in Scene.ToList().SelectMany(o => o.components.ToList()))
            {
                if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Call(c, method);
            }
        }
    }

    internal class Coroutine
    {
        public MonoBehaviour owner;
        public string name;
        public IEnumerator body;
        public float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float fixedDeltaTime => 0.02f;
    }

    // The keyboard's stand-in: Left, Right, Up, Down, Jump and Dash, as the host holds them this frame.
    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>();
        private static HashSet<string> heldBefore = new HashSet<string>();

        internal static void Hold(string[] keys)
        {
            heldBefore = held;
            held = new HashSet<string>(keys);
        }

        public static float GetAxisRaw(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            return (held.Contains(horizontal ? "Right" : "Up") ? 1f : 0f) - (held.Contains(horizontal ? "Left" : "Down") ? 1f : 0f);
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }
}
