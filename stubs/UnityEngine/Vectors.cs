// Stand-in for UnityEngine's Vector2, Vector3, Vector3Int, Quaternion and LayerMask, with the members that
// this project's scripts call. It is not Unity and holds none of Unity's code.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static Vector2 up => new Vector2(0f, 1f);

        /// <summary>
        /// Only an exact zero length gives zero here; Unity also returns zero for lengths below a
        /// small epsilon.
        /// </summary>
        internal Vector2 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y);
                return length == 0f ? zero : new Vector2(x / length, y / length);
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Vector3Int
    {
        public int x;
        public int y;
        public int z;

        public Vector3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // No rotation in this stand-in: identity is the only one.
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    // A bit per layer.
    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int bits)
        {
            return new LayerMask { value = bits };
        }

        internal bool Contains(int layer)
        {
            return (value & 1 << layer) != 0;
        }
    }
}
