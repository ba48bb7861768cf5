// Stand-in for the game engine (UnityEngine): the plain values and static helpers that the
// scripts call. The engine itself is not here.
using System;
using System.Collections.Generic;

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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public void Normalize()
        {
            float m = magnitude;
            if (m > 0)
                this = this * (1 / m);
        }

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // A plain stand-in: it keeps the Euler angles, in degrees.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float a;
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        // Excludes max.
        public static int Range(int min, int max) => rng.Next(min, max);

        // Includes max.
        public static float Range(float min, float max) => min + (max - min) * rng.Next(0, 1000001) / 1000000f;
    }

    // Frames advance a fixed 1/60 s.
    public static class Time
    {
        public static float timeScale = 1f;
        public static float unscaledDeltaTime = 1f / 60f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    // The keyboard: the host holds the axes.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    // The speaker: playing writes the clip's name and volume.
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() => Console.WriteLine("Sound: " + clip.name + " at " + volume);
    }

    // 3D physics is not set up: GetComponent returns null for these.
    public enum CollisionDetectionMode { Continuous }
    public enum RigidbodyInterpolation { Interpolate }

    public class Rigidbody : Component
    {
        public int solverIterations, solverVelocityIterations;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
    }

    public class PhysicMaterial
    {
        public float dynamicFriction, staticFriction, bounciness;
    }

    public class Collider : Component
    {
        public PhysicMaterial material;
    }
}
