// Stands in for the engine's value types and helpers that src/ calls, which these machines don't have.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static float Distance (Vector2 a, Vector2 b) {
            return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) {
            return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
            return new Vector3 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t), Mathf.Lerp (a.z, b.z, t));
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color (float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color (0f, 0f, 0f); } }
        public static Color white { get { return new Color (1f, 1f, 1f); } }
        public static Color blue { get { return new Color (0f, 0f, 1f); } }
        public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f); } }
    }

    public static class Mathf {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs (float f) {
            return Math.Abs (f);
        }

        /// <summary>t is clamped to 0..1.</summary>
        public static float Lerp (float a, float b, float t) {
            return a + (b - a) * Math.Clamp (t, 0f, 1f);
        }

        /// <summary>
        /// Moves towards target as a critically damped spring that settles in about smoothTime, advanced
        /// exactly over Time.deltaTime; currentVelocity carries its speed from call to call.
        /// </summary>
        public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime) {
            // Unlike Unity, whose SmoothDamp also caps the speed and stops at the target instead
            // of passing it, this stub has no speed cap and no such check.
            float omega = 2f / smoothTime;
            float t = Time.deltaTime;
            float offset = current - target;
            float k = currentVelocity + omega * offset;
            float decay = (float)Math.Exp (-omega * t);
            currentVelocity = (currentVelocity - omega * k * t) * decay;
            return target + (offset + k * t) * decay;
        }
    }

    public static class Random {
        static readonly System.Random generator = new System.Random ();

        /// <summary>The upper bound is left out.</summary>
        public static int Range (int minInclusive, int maxExclusive) {
            return generator.Next (minInclusive, maxExclusive);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug {
        public static void Log (object message) {
            Console.Error.WriteLine (message);
        }
    }
}
