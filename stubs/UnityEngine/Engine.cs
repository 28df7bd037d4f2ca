// Stand-in for the Unity engine: the frame loop, coroutines and scene loads, with the members the host
// (the example and the tests) uses to run frames, give the scenes and read what is there and drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The scenes in build order: a name and the code that makes its objects.
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        // What GUI.Label drew in the last frame.
        public static readonly List<(Rect rect, string text, GUIStyle style)> labels = new List<(Rect, string, GUIStyle)>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int activeScene;
        internal static int? pendingScene;
        static readonly List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        // Runs the coroutine to its next yield.
        internal static void Advance(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.until = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(routine);
        }

        internal static void Send(Component component, string message, params object[] args) =>
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Send(GameObject o, string message, params object[] args)
        {
            foreach (var component in o.components.ToList()) Send(component, message, args);
        }

        static IEnumerable<Component> Live() => objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.components.ToList());

        // Clears all that a run left behind.
        public static void Reset()
        {
            objects.Clear(); scenes.Clear(); labels.Clear(); destroyed.Clear(); routines.Clear(); touching.Clear();
            activeScene = 0; pendingScene = null;
            Time.time = Time.deltaTime = 0;
            Input.gyro = new Gyroscope(); Input.mousePosition = Vector3.zero; Input.touchCount = 0;
            Input.mouseHeld = Input.mouseDown = false; Input.keysDown.Clear(); Input.axes.Clear();
            SystemInfo.supportsGyroscope = Application.isMobilePlatform = false;
            Screen.width = Screen.height = 0;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Component> due;
            // Objects made in an Awake get theirs in the same frame.
            while ((due = Live().Where(c => !c.awoken).ToList()).Count > 0)
                foreach (var c in due) { c.awoken = true; Send(c, "Awake"); }
            foreach (var c in Live().Where(c => !c.started).ToList()) { c.started = true; Send(c, "Start"); }
            foreach (var c in Live().Where(c => c.started)) Send(c, "Update");
            foreach (var r in routines.ToList()) if (Time.time >= r.until) Advance(r);
            Physics.Step(deltaTime);
            labels.Clear();
            foreach (var c in Live()) Send(c, "OnGUI");
            foreach (var o in destroyed.OfType<GameObject>())
            {
                objects.Remove(o);
                routines.RemoveAll(r => r.owner.gameObject == o);
            }
            destroyed.Clear();
            if (pendingScene is int scene)
            {
                objects.Clear(); routines.Clear(); touching.Clear();
                activeScene = scene;
                pendingScene = null;
                scenes[scene].build();
            }
            Input.mouseDown = false;
            Input.keysDown.Clear();
        }
    }
}
