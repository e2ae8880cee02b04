// Stand-in for the Unity engine (UnityEngine): static services (time, screen, application, log, random, physics, input, gizmos).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime => Host.FrameTime * timeScale;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name)
        {
            // A scene that is not registered throws here, while Unity's LoadLevel logs an error
            // and loads nothing.
            if (!Host.HasScene(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            Host.pendingLoad = name;
        }
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();
        public static void Log(object message) => Host.Logs.Add(Text(message));
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name) => Host.frameIcons.Add(new Host.GizmoIcon(center, name));
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts with seed 0, so every run gives the same sequence, while Unity
        /// seeds its generator with a different value on each start.
        /// </summary>
        internal static System.Random rng = new System.Random(0);
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
        public static Quaternion rotation
        {
            get
            {
                // Shoemake's uniform random unit quaternion.
                double u1 = rng.NextDouble(), u2 = rng.NextDouble() * 2 * Math.PI, u3 = rng.NextDouble() * 2 * Math.PI;
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)),
                    (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3))).Clean();
            }
        }
    }

    public static class Physics
    {
        internal static readonly Vector3 DefaultGravity = new Vector3(0, -9.81f, 0);
        public static Vector3 gravity = DefaultGravity;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Ray r = new Ray(ray.origin, ray.direction);
            float best = float.PositiveInfinity;
            foreach (var c in Host.SceneObjects().SelectMany(g => g.GetComponents<Collider>()))
            {
                if (!c.enabled) continue;
                float t = c.Intersect(r);
                if (t < 0 || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, transform = c.transform, point = r.GetPoint(t) };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Input
    {
        internal static bool tapped, back;
        internal static Vector2 tapPoint; // top-left origin
        static Vector3 lastMouse;

        internal static void Clear() { tapped = false; back = false; }
        internal static void ResetAll() { Clear(); lastMouse = Vector3.zero; }
        internal static void SetTap(float x, float y)
        {
            tapped = true; tapPoint = new Vector2(x, y);
            lastMouse = new Vector3(x, Screen.height - y, 0);
        }

        public static bool GetKeyUp(KeyCode key) => back && key == KeyCode.Escape;
        public static bool GetMouseButtonDown(int button) => tapped && button == 0;
        public static Vector3 mousePosition => lastMouse;
    }
}
