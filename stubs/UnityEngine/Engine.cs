// Stand-in of Unity's player loop: the loaded scene, Awake/Start/Update by reflection, coroutines,
// a fixed 1/60 s frame and scene switching. Engine holds the state; Host is what the player calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The calls the host program uses to drive the engine.</summary>
    public static class Host
    {
        /// <summary>Starts a new run: output, save folder, platform, empty scene, time 0.</summary>
        public static void Reset(TextWriter output, string dataPath, RuntimePlatform platform)
        {
            Engine.Output = output;
            Engine.Builders.Clear();
            Engine.Clear();
            Engine.Frame = 0;
            Engine.QuitCalled = false;
            Engine.PendingScene = null;
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            Application.platform = platform;
            // The screen is always 1080 by 1920 here, where Unity's Screen reports the device's
            // real size.
            Screen.width = 1080;
            Screen.height = 1920;
            Input.Set(null, false, false, Vector3.zero);
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action builder)
        {
            Engine.Builders[name] = builder;
        }

        public static void LoadScene(string name)
        {
            Engine.Load(name);
        }

        /// <summary>Runs one frame; onInput runs after the Start calls, where a UI tap is handled.</summary>
        public static void RunFrame(string keyDown, bool mouseDown, bool mouseUp, Action onInput = null)
        {
            Engine.RunFrame(keyDown, mouseDown, mouseUp, onInput);
        }

        public static bool QuitCalled { get { return Engine.QuitCalled; } }
        public static IEnumerable<GameObject> Objects { get { return Engine.Objects; } }

        public static Component[] Components(GameObject o)
        {
            return o.components.ToArray();
        }

        public static IEnumerable<GameObject> Roots
        {
            get { foreach (Transform t in Engine.Roots.ToArray()) { yield return t.gameObject; } }
        }

        /// <summary>Runs a call as the engine runs a script's, printing what it throws.</summary>
        public static void Call(Action action, string where)
        {
            Engine.Guard(action, where);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
        internal double resumeAt;
        internal bool endOfFrame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    internal static class Engine
    {
        internal static TextWriter Output = Console.Out;
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Transform> Roots = new List<Transform>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        static bool building;
        internal static long Frame;
        internal static bool QuitCalled;
        internal static string PendingScene;

        /// <summary>
        /// Time is the frame count over 60, so every frame is exactly 1/60 s. A 1.5 s
        /// WaitForSeconds resumes 90 frames later. In Unity the frame time varies.
        /// </summary>
        internal static double Now { get { return Frame / 60.0; } }

        internal static void Register(GameObject o)
        {
            Objects.Add(o);
            Roots.Add(o.transform);
        }

        internal static void Clear()
        {
            foreach (GameObject o in Objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) { c.destroyed = true; }
            }
            Objects.Clear();
            Roots.Clear();
            coroutines.Clear();
        }

        internal static void Load(string name)
        {
            Clear();
            Output.WriteLine("scene: " + name);
            building = true;
            try { Builders[name](); } finally { building = false; }
            foreach (GameObject o in Objects.ToArray())
            {
                if (o.activeInHierarchy) { AwakeObject(o); }
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour && c.gameObject.activeInHierarchy) { AwakeObject(c.gameObject); }
        }

        internal static void AwakeTree(GameObject o)
        {
            if (!o.activeInHierarchy) { return; }
            AwakeObject(o);
            foreach (Transform child in o.transform) { AwakeTree(child.gameObject); }
        }

        static void AwakeObject(GameObject o)
        {
            if (building) { return; }
            foreach (Component c in o.components.ToArray())
            {
                if (c is MonoBehaviour m && !m.awoken && o.activeInHierarchy)
                {
                    m.awoken = true;
                    Send(m, 0);
                }
            }
        }

        static void Send(MonoBehaviour m, int message)
        {
            Type type = m.GetType();
            if (!messages.TryGetValue(type, out MethodInfo[] found))
            {
                found = new MethodInfo[3];
                // Only Awake, Start and Update with no parameters are sent, while Unity also sends
                // OnEnable, LateUpdate, OnDestroy and others. A Start declared as IEnumerator is
                // invoked but its body never runs, where Unity would run it as a coroutine.
                string[] names = { "Awake", "Start", "Update" };
                for (int i = 0; i < 3; i++)
                {
                    for (Type t = type; t != null && found[i] == null; t = t.BaseType)
                    {
                        found[i] = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                }
                messages[type] = found;
            }
            if (found[message] != null)
            {
                Guard(() => found[message].Invoke(m, null), type.Name + "." + found[message].Name);
            }
        }

        internal static void Guard(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) { e = e.InnerException; }
                string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
                Output.WriteLine("error in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + at);
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject o in Objects.ToArray())
            {
                if (o.destroyed || !o.activeInHierarchy) { continue; }
                foreach (Component c in o.components.ToArray())
                {
                    if (c is MonoBehaviour m && m.enabled) { yield return m; }
                }
            }
        }

        internal static void RunFrame(string keyDown, bool mouseDown, bool mouseUp, Action onInput)
        {
            Frame++;
            Input.Set(keyDown, mouseDown, mouseUp, Input.mousePosition);
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour m in Live())
                {
                    if (!m.started && m.awoken && !m.destroyed)
                    {
                        m.started = true;
                        again = true;
                        Send(m, 1);
                    }
                }
            }
            if (onInput != null) { onInput(); }
            foreach (MonoBehaviour m in Live())
            {
                if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) { Send(m, 2); }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.endOfFrame && c.resumeAt <= Now + 1e-6) { Step(c); }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.endOfFrame) { Step(c); }
            }
            if (PendingScene != null)
            {
                string next = PendingScene;
                PendingScene = null;
                Load(next);
            }
            PlayerPrefs.Flush();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                coroutines.Remove(c);
                return;
            }
            bool more = false;
            Guard(() => more = c.routine.MoveNext(), c.owner.GetType().Name + " coroutine");
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            object y = c.routine.Current;
            c.endOfFrame = y is WaitForEndOfFrame;
            // Any yielded value other than these two, null included, resumes on the next frame.
            // Unity would instead wait for a yielded Coroutine or nested IEnumerator to finish.
            c.resumeAt = y is WaitForSeconds w ? Now + w.seconds : Now + 1.0 / 60;
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
        }
    }
}
