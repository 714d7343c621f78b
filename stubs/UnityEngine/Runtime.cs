// Stand-in for the Unity engine (UnityEngine): time, input, screen, log, saved prefs, scenes and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Escape }

    /// <summary>Fed by the host: keys pressed before a frame are down during it.</summary>
    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void Press(KeyCode key) { pressed.Add(key); }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>Settable here, as the host chooses the screen.</summary>
        public static int width { get; set; } = 1280;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        internal int frame;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>The scene loads at the end of the next frame; progress is 0.9 a frame before that.</summary>
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoadAsync(name); }

        /// <summary>There is no player window here: the quit is logged.</summary>
        public static void Quit() { Debug.Log("Application.Quit: the game quits"); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>Draws nothing: there is no renderer here.</summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
    }
}
