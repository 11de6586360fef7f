// Stand-in for the Unity engine: application, screen, time, input, player preferences, resources and
// the log, with the settings that the host and tests give them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, H, Q, S }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int loadedLevel { get; internal set; }

        public static bool isLoadingLevel
        {
            get { return PlayerLoop.pendingLevel >= 0; }
        }

        public static void LoadLevel(int index)
        {
            PlayerLoop.LoadLevel(index);
        }

        /// <summary>The level is built at the end of the frame.</summary>
        public static void LoadLevelAsync(int index)
        {
            PlayerLoop.pendingLevel = index;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 320;
        public static int height { get; private set; } = 480;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>Each frame is a fixed step of 1/30 s, scaled by timeScale.</summary>
    public static class Time
    {
        public const float FrameStep = 1f / 30;
        public static float timeScale = 1;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance()
        {
            deltaTime = FrameStep * timeScale;
            time += deltaTime;
            realtimeSinceStartup += FrameStep;
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public Vector3 rotationRate;
    }

    /// <summary>The host sets the input of the next frame; touches, keys and axes last one frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static readonly Gyroscope gyro = new Gyroscope();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        internal static void EndFrame()
        {
            touches = new Touch[0];
            keysDown.Clear();
            axes.Clear();
        }
    }

    /// <summary>Kept in memory; read from and saved to the file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        static string file;

        public static IEnumerable<KeyValuePair<string, object>> All
        {
            get { return values; }
        }

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (var fields in File.ReadAllLines(path).Select(line => line.Split('\t')).Where(f => f.Length == 3))
            {
                values[fields[0]] = fields[1] == "int" ? int.Parse(fields[2], CultureInfo.InvariantCulture)
                    : fields[1] == "float" ? (object)float.Parse(fields[2], CultureInfo.InvariantCulture) : fields[2];
            }
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(p => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", p.Key, p.Value is int ? "int" : p.Value is float ? "float" : "string", p.Value)));
            }
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    /// <summary>
    /// Loads the file under the build's Resources folder named path plus .png (a Texture2D sized from
    /// its header), .guiskin (a GUISkin) or .fontsettings (a Font). Each asset is loaded once.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset))
            {
                return asset;
            }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
            {
                var header = File.ReadAllBytes(file + ".png");
                asset = new Texture2D(BigEndian(header, 16), BigEndian(header, 20));
            }
            else if (File.Exists(file + ".guiskin"))
            {
                asset = new GUISkin();
            }
            else if (File.Exists(file + ".fontsettings"))
            {
                asset = new Font();
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
            }
            return loaded[path] = asset;
        }

        static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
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

        public static void Break()
        {
            Log("Debug.Break");
        }
    }
}
