// Stand-in for the Unity engine's player loop, Time, Input, Screen and Application. Host holds what
// Unity has no member for: level builders, running one frame with given input, the last frame's GUI
// and keeping prefabs out of the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Return, KeypadEnter }

    public static class Time
    {
        internal static double now, real;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)real;
    }

    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>();
        internal static float horizontal, vertical;
        /// <summary>
        /// Names that aren't down simply give false here, and an unknown axis gives 0; Unity throws
        /// an ArgumentException for a button or axis not set up in its input manager.
        /// </summary>
        public static bool GetButtonDown(string button) => down.Contains(button);
        public static bool GetKeyDown(string key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key == KeyCode.Return ? "return" : "enter");
        public static float GetAxisRaw(string axis) => axis == "Horizontal" ? horizontal : axis == "Vertical" ? vertical : 0;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 here; Unity reports the real size of the game view or window.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads at the end of the running frame, or at once between frames.</summary>
        public static void LoadLevel(string name)
        {
            Host.pendingLevel = name;
            if (!Host.inFrame) Host.LoadPending();
        }

        public static void Quit() { Host.QuitRequested = true; }
    }

    /// <summary>What was drawn by GUI.Box or GUI.Label.</summary>
    public class GuiEntry
    {
        public string kind, text, background;
        public Rect rect;
        public override string ToString() => kind + " " + rect + " \"" + text + "\"" + (background == null ? "" : " " + background);
    }

    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<GameObject> destroyQueue = new HashSet<GameObject>();
        internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static string pendingLevel;
        internal static bool inFrame;
        static int frameCount;
        static List<GuiEntry> drawing = new List<GuiEntry>();

        public static bool QuitRequested { get; set; }
        /// <summary>What OnGUI drew in the last frame's Repaint event.</summary>
        public static IReadOnlyList<GuiEntry> Gui { get; private set; } = new List<GuiEntry>();

        public static void RegisterLevel(string name, Action build) { levels[name] = build; }

        /// <summary>Keeps the object and its children out of the scene, to be copied by Instantiate.</summary>
        public static void Prefab(GameObject go)
        {
            foreach (var g in go.Tree()) { g.inScene = false; scene.Remove(g); }
        }

        internal static void Draw(string kind, Rect rect, string text, GUIStyle style)
        {
            if (Event.current.type == EventType.Repaint)
                drawing.Add(new GuiEntry { kind = kind, rect = rect, text = text, background = style?.normal.background?.name });
        }

        /// <summary>Runs one frame with these keys and buttons down and these axes held.</summary>
        public static void Frame(IEnumerable<string> down, float horizontal, float vertical)
        {
            inFrame = true;
            frameCount++;
            Input.down = new HashSet<string>(down);
            Input.horizontal = horizontal;
            Input.vertical = vertical;
            // Every frame lasts exactly 0.02 seconds of scaled time, and real time also advances
            // by 0.02 per frame; Unity measures both from the actual frame duration.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.real += 0.02;
            // Frame calls only Start, Update and OnGUI by name; Unity also calls Awake, OnEnable
            // and LateUpdate, which Frame does not.
            foreach (var mb in Behaviours().Where(b => !b.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
            foreach (var mb in Behaviours().Where(b => b.started)) Call(mb, "Update");
            foreach (var c in coroutines.ToList())
                if (c.frame < frameCount && Time.now + 1e-6 >= c.wakeAt && !c.owner.gameObject.destroyed && !Advance(c))
                    coroutines.Remove(c);
            drawing = new List<GuiEntry>();
            foreach (var type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                foreach (var mb in Behaviours().Where(b => b.started)) Call(mb, "OnGUI");
            }
            Gui = drawing;
            foreach (var go in destroyQueue.ToList().SelectMany(g => g.Tree()).ToList()) Remove(go);
            destroyQueue.Clear();
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            inFrame = false;
            if (pendingLevel != null) LoadPending();
        }

        internal static void LoadPending()
        {
            string name = pendingLevel;
            pendingLevel = null;
            if (!levels.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in scene.ToList()) Remove(go);
            coroutines.Clear();
            destroyQueue.Clear();
            Application.loadedLevelName = name;
            build();
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            go.inScene = false;
            scene.Remove(go);
            if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent = null;
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour mb, string name)
        {
            if (!mb.gameObject.inScene) return;
            var method = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null) return;
            Guard(() =>
            {
                if (method.Invoke(mb, null) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            });
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Advance(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) return false;
            c.frame = frameCount;
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            return true;
        }
    }
}
