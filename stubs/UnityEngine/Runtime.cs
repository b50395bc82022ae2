/*
 * Stand-in for the Unity engine (not Unity's code): time, keyboard input, saved preferences,
 * scene loading, the console, and audio and drawing without a device or a screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt) { deltaTime = dt; time += dt; timeSinceLevelLoad += dt; }
        internal static void Reset() { deltaTime = time = timeSinceLevelLoad = 0; timeScale = 1; }
    }

    public enum KeyCode { None, Space, DownArrow, LeftArrow, RightArrow, H, R, S, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>(), upFrame = new Dictionary<KeyCode, int>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downFrame.TryGetValue(key, out int f) && f == Engine.frame;
        public static bool GetKeyUp(KeyCode key) => upFrame.TryGetValue(key, out int f) && f == Engine.frame;

        internal static void Press(KeyCode key, int frame) { if (held.Add(key)) downFrame[key] = frame; }
        internal static void Release(KeyCode key, int frame) { if (held.Remove(key)) upFrame[key] = frame; }
        internal static void Reset() { held.Clear(); downFrame.Clear(); upFrame.Clear(); }
    }

    /// <summary>Saved integers, kept in a file (one key=value a line) so that they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static Dictionary<string, int> values;

        /// <summary>The file's path, a setting; changing it reads the other file.</summary>
        public static string FilePath { get => filePath; set { filePath = value; values = null; } }

        static Dictionary<string, int> Values => values ??= File.Exists(filePath)
            ? File.ReadAllLines(filePath).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        /// <summary>
        /// Each SetInt and DeleteAll writes the whole file at once here. Unity keeps changes in
        /// memory until PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save() => File.WriteAllLines(filePath, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e)
            => Console.WriteLine($"{e.GetType().Name}: {e.Message}\n{e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(index, op);
            return op;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// With no clip to finish, isPlaying stays true here until Stop. In Unity it turns false on
        /// its own when a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Vector2 mainTextureOffset;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public Material material => ownMaterial ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, null);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
