// Stand-in for the Unity engine: Mathf, vectors and rotations, in the plain form that the game's scripts use.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => default;

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            var distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0)
                return target;
            var step = maxDistanceDelta / distance;
            return current + new Vector3(toTarget.x * step, toTarget.y * step, toTarget.z * step);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // Holds its Euler angles, which is all that the game turns by.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Here identity and default are the same, zero Euler angles; in Unity a default Quaternion
        /// has w of zero and is not the identity.
        /// </summary>
        public static Quaternion identity => default;
    }
}
