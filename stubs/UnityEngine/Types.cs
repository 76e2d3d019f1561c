// Stand-in for the Unity engine: not Unity, only the members the game's scripts call.
// Values, time, input, randomness and the log.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here and time counts frames, so neither follows the
        /// real clock as Unity's do.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        // The time at the beginning of this frame.
        public static float time => Engine.frame / 60f;
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Space, R }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);

        // The arrow keys, with no smoothing: -1, 0 or 1.
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Held(KeyCode.RightArrow) - Held(KeyCode.LeftArrow)
            : Held(KeyCode.UpArrow) - Held(KeyCode.DownArrow);

        static float Held(KeyCode key) => Engine.held.Contains(key) ? 1 : 0;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * generator.Next(0x1000001) / 0x1000000;

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
