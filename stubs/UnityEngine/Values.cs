// A plain stand-in for the game engine: vectors, turns, random numbers and time.
using System;

namespace UnityEngine {
    /// <summary>
    /// A point or direction in the plane.
    /// </summary>
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b) {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>
        /// Steps at most maxDelta toward target, landing on it when it is that close.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDelta) {
            float d = Distance(current, target);
            if (d <= maxDelta || d == 0) { return target; }
            return new Vector2(current.x + (target.x - current.x) / d * maxDelta, current.y + (target.y - current.y) / d * maxDelta);
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    /// <summary>
    /// A point in space; == holds within 1e-5.
    /// </summary>
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => 0;
    }

    /// <summary>
    /// A turn about z, in degrees.
    /// </summary>
    public struct Quaternion {
        public float angle;

        public Quaternion(float angle) {
            this.angle = angle;
        }
    }

    /// <summary>
    /// Random numbers in a range.
    /// </summary>
    public static class Random {
        static System.Random rng = new System.Random();

        /// <summary>
        /// From min up to max, max left out; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max) {
            return max <= min ? min : rng.Next(min, max);
        }

        /// <summary>
        /// Between the two, in either order.
        /// </summary>
        public static float Range(float min, float max) {
            return min + (max - min) * (float)rng.NextDouble();
        }
    }

    /// <summary>
    /// The loop's frame time.
    /// </summary>
    public static class Time {
        public static float deltaTime = 0.02f;
    }
}
