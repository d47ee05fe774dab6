// Stand-in for Unity's runtime services that the game's scripts call: Time, Application, Screen,
// Input, Debug, Resources, yield instructions and attributes. Nothing is rendered or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        static float scaledTime, realTime, levelLoadTime;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; } = 0.02f;
        public static float unscaledDeltaTime { get; private set; } = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return scaledTime; } }
        public static float unscaledTime { get { return realTime; } }
        public static float realtimeSinceStartup { get { return realTime; } }
        public static float timeSinceLevelLoad { get { return scaledTime - levelLoadTime; } }

        internal static void BeginFrame(float seconds)
        {
            unscaledDeltaTime = seconds;
            // deltaTime is never capped here; Unity clamps it to Time.maximumDeltaTime.
            deltaTime = seconds * timeScale;
            scaledTime += deltaTime;
            realTime += seconds;
        }
        internal static void LevelLoaded() { levelLoadTime = scaledTime; }
        internal static void ResetState()
        {
            scaledTime = realTime = levelLoadTime = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0.02f;
        }
    }

    public static class Application
    {
        static string dataPath;
        internal static bool quitRequested;
        public static string lastOpenedURL;
        public static string identifier = "com.game.android";

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), identifier);
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath is read-only; this stub lets the host set it.
            set { dataPath = value; }
        }
        public static bool isQuitting { get { return quitRequested; } }
        /// <summary>
        /// Only a flag is set; Unity's Application.Quit shuts the player down.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { lastOpenedURL = url; }

        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        internal static void ResetState() { quitRequested = false; lastOpenedURL = null; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Plain fields the host can change; Unity's Screen.width and height are read-only and
        /// report the real display.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static float dpi = 320;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; }
    }

    public enum KeyCode { None, C = 99 }

    public static class Input
    {
        /// <summary>Values the host sets: axes, buttons pressed this frame, keys held.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        internal static void ResetState() { axes.Clear(); buttonsDown.Clear(); keys.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Log and LogWarning discard the message; Unity writes it to the console.
        /// </summary>
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
        public static void LogError(object message) { EngineLoop.LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { public Color color = Color.white; }

    public static class Resources
    {
        /// <summary>Loads Resources/path.txt as a TextAsset or Resources/path.prefab as an empty prefab; as in Unity, a path with '\' finds nothing.</summary>
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path.Contains('\\')) return null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if ((systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)) && File.Exists(file + ".txt"))
                return new TextAsset(File.ReadAllText(file + ".txt"));
            if ((systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)) && File.Exists(file + ".prefab"))
                return EngineLoop.Prefab(Path.GetFileName(file));
            return null;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public int priority;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Tick()
        {
            if (isDone) return;
            progress = 0.9f;
            if (allowSceneActivation) EngineLoop.LoadScene(scene);
        }
        internal void Complete() { progress = 1f; isDone = true; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// No constructor here takes three types, so m_Type2 is always null; Unity's
        /// RequireComponent has a three-type constructor.
        /// </summary>
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
