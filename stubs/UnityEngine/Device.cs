// Stand-in for the Unity engine: time, input, the device and drawing. Each answers what the host set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
    }

    public enum KeyCode { Space }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        public static Gyroscope gyro = new Gyroscope();
        public static Vector3 mousePosition;
        public static int touchCount;
        // Set by the host: the left button held, or pressed this frame; keys pressed this frame; axes.
        public static bool mouseHeld, mouseDown;
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mouseDown);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope;
    }

    public static class Application
    {
        public static bool isMobilePlatform;
        public static bool isPlaying => true; // the host only ever plays
    }

    public static class Screen
    {
        public static int width, height;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add((position, text, style));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // Drawing is a renderer's work, and there is none here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The scene loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.activeScene].name };
    }
}
