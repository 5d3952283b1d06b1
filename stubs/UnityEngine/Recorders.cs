// Stand-in for UnityEngine's Animator, AudioSource and LineRenderer: they draw and play nothing, they only
// keep what the scripts asked of them for the host to read. It is not Unity and holds none of Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Each state's clip length in seconds, given by the host: clips are art, and a state without one lasts 0 s.
        public readonly Dictionary<string, float> clipLengths = new Dictionary<string, float>();

        public string currentState { get; private set; }

        public string lastTrigger { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { length = clipLengths.GetValueOrDefault(currentState ?? "") };
        }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public int playCount { get; private set; }

        public void Play()
        {
            playCount++;
        }
    }

    public class LineRenderer : Behaviour
    {
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }
}
