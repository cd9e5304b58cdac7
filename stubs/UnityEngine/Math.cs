// Stand-in for the Unity engine: vectors, colours, gradients and the maths helpers the scripts call.
namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d) {
            return new Vector2(a.x * d, a.y * d);
        }

        public override string ToString() {
            return $"({x:F2}, {y:F2})";
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y);
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public override string ToString() {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Quaternion {
        public static Quaternion identity {
            get { return new Quaternion(); }
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() {
            return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }

    public class Gradient {
        // Host end: two or more colours, spread evenly from time 0 to 1.
        public Color[] colorKeys;

        public Color Evaluate(float time) {
            // Unlike Unity, where colour keys carry their own times and alpha comes from separate
            // alpha keys, this stub lerps alpha from the colour keys.
            float at = Mathf.Clamp(time, 0, 1) * (colorKeys.Length - 1);
            int i = System.Math.Min((int)at, colorKeys.Length - 2);
            Color a = colorKeys[i], b = colorKeys[i + 1];
            float t = at - i;
            return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
        }
    }

    public static class Mathf {
        public static float Abs(float f) {
            return System.Math.Abs(f);
        }

        public static float Clamp(float value, float min, float max) {
            // System.Math.Clamp throws when min exceeds max, while Unity's Clamp returns a value
            // without throwing.
            return System.Math.Clamp(value, min, max);
        }

        public static int FloorToInt(float f) {
            return (int)System.Math.Floor(f);
        }

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float Max(float a, float b) {
            return System.Math.Max(a, b);
        }
    }

    public static class Random {
        static System.Random random = new System.Random();

        // Host end: a seed for repeatable runs.
        public static void InitState(int seed) {
            random = new System.Random(seed);
        }

        public static float Range(float min, float max) {
            // NextDouble excludes 1, so max itself is never returned, whereas Unity's float Range
            // includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
