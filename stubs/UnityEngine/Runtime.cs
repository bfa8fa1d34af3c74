// Stand-in for the Unity 4 engine (not Unity's code): application, time, input, preferences, screen,
// GUI and the other static services the game's scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, WindowsEditor }
    public enum SystemLanguage { English, Russian }
    public enum KeyCode { None, A, Q, S, W, Escape }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        /// <summary>
        /// The URL is only recorded in OpenedUrls and logged in this stub; Unity hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Engine.Log("[Application] OpenURL " + url); }
        public static void Quit() { Engine.QuitRequested = true; Engine.Log("[Application] Quit"); }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        internal static double elapsed;
        /// <summary>The game's time runs at this rate; 0 stops it.</summary>
        public static float timeScale { get; set; } = 1;
        public static float time => (float)elapsed;
        public static float deltaTime => Engine.FrameTime * timeScale;
        /// <summary>
        /// Unity smooths this value over recent frames, but this stub returns deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime => Engine.FrameTime;
    }

    public static class Input
    {
        internal static HashSet<string> pending = new HashSet<string>(StringComparer.OrdinalIgnoreCase), down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal static void BeginFrame() { down = pending; pending = new HashSet<string>(StringComparer.OrdinalIgnoreCase); }
        internal static IEnumerable<string> Down => down;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyDown(string name) => down.Contains(name);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, whereas Unity reports the real screen's
        /// resolution.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        readonly Color[,] pixels;
        public Texture2D(int width, int height) { pixels = new Color[width, height]; }
        // Pixels outside the texture are ignored.
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < pixels.GetLength(0) && y < pixels.GetLength(1)) pixels[x, y] = color; }
        /// <summary>
        /// Apply does nothing in this stub; in Unity it uploads the set pixels to the texture.
        /// </summary>
        public void Apply() { }
    }

    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Log("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Resources
    {
        // There is no asset pipeline here.
        public static Object Load(string path, Type type) => null;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
