// Stand-in for the Unity engine's values and assets (vectors, Quaternion, Mathf, AnimationCurve,
// Mesh, audio): only what the game's scripts call. There is no sound device: clips are logged.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public override string ToString() {
            return string.Format("({0:F1}, {1:F1})", x, y);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public static readonly Vector3 left = new Vector3(-1, 0, 0);

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion {
        public float x, y, z, w;

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            float half = angle * Mathf.Deg2Rad / 2;
            float scale = (float) Math.Sin(half) / (float) Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            Quaternion q;
            q.x = axis.x * scale;
            q.y = axis.y * scale;
            q.z = axis.z * scale;
            q.w = (float) Math.Cos(half);
            return q;
        }

        public override string ToString() {
            return string.Format("({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
        }
    }

    public static class Mathf {
        public const float Deg2Rad = (float) Math.PI / 180;

        public static float Floor(float f) {
            return (float) Math.Floor(f);
        }

        public static int FloorToInt(float f) {
            return (int) Math.Floor(f);
        }

        public static int RoundToInt(float f) {
            return (int) Math.Round(f);
        }

        public static int Abs(int value) {
            return Math.Abs(value);
        }

        public static float Abs(float f) {
            return Math.Abs(f);
        }

        public static int Min(int a, int b) {
            return Math.Min(a, b);
        }

        public static float Clamp01(float value) {
            return Math.Clamp(value, 0, 1);
        }

        public static float MoveTowards(float current, float target, float maxDelta) {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public struct Keyframe {
        public float time, value;

        public Keyframe(float time, float value) {
            this.time = time;
            this.value = value;
        }
    }

    // Evaluates by straight lines between the keys, and holds the end values outside them.
    public class AnimationCurve {
        Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) {
            this.keys = keys;
        }

        public float Evaluate(float time) {
            int i = 1;
            while(i < keys.Length - 1 && keys[i].time < time) {
                i++;
            }
            Keyframe a = keys[i - 1], b = keys[i];
            return a.value + (b.value - a.value) * Mathf.Clamp01((time - a.time) / (b.time - a.time));
        }
    }

    public class Mesh : Object {
        public Vector2[] uv;
    }

    public class MeshFilter : Component {
        public Mesh sharedMesh;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
            Debug.Log("Playing clip " + clip.name);
        }
    }
}
