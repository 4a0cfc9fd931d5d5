// Stand-in for the Unity engine's runtime services: Time, Debug, Random, Application, PlayerPrefs, Screen,
// SystemInfo, Input, the enums and attributes the scripts use, and the blank scene parts (Camera, colliders, ...).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }

        /// <summary>
        /// Time.time and deltaTime move only when the host calls this, unlike Unity, which advances
        /// them every frame on its own.
        /// </summary>
        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
        }

        internal static void Reset()
        {
            time = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always Android in this stub, unlike Unity, which reports the platform it actually
            // runs on.
            get { return RuntimePlatform.Android; }
        }

        // Env GAME_DATA_DIR, default .gamedata/ in the working folder; PlayerPrefs live there too.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
                Directory.CreateDirectory(dir);
                return Path.GetFullPath(dir);
            }
        }
    }

    // Kept as "key=value" lines (values escaped) in persistentDataPath/PlayerPrefs.txt, written at once.
    public static class PlayerPrefs
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Read()
        {
            var d = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return d;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                if (i > 0) d[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
            }
            return d;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static void SetString(string key, string value)
        {
            var d = Read();
            d[key] = value ?? "";
            var lines = new List<string>();
            foreach (var p in d) lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 640 here, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width
        {
            get { return 960; }
        }

        public static int height
        {
            get { return 640; }
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // The machine name stands in here, where Unity gives a generated per-device
            // identifier.
            get { return Environment.MachineName; }
        }
    }

    public enum KeyCode
    {
        None = 0,
        R = 114,
    }

    // No keyboard on the stand-in: keys are never pressed.
    public static class Input
    {
        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Only shifts by half the screen with no camera projection, unlike Unity, which projects
        /// through the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        public TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(m_bytes); }
        }
    }
}
