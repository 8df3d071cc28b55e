// Stand-in of the Unity player: the host program that loads the scenes, runs frames and takes a
// user's taps and keys from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The host program in Unity's place: loads scene "Title", then runs frames as the commands
    /// read from standard input ask (press, click, key, wait, show, buttons, quit).
    /// </summary>
    public static class Program
    {
        const string Usage = "commands: press Type.Method [arg] | click | key NAME | wait SECONDS | show [PATH] | buttons | quit";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            return Run(args, Console.In, Console.Out);
        }

        /// <summary>
        /// Returns 2 after printing usage for a bad argument and 0 otherwise. Nothing is loaded
        /// until the arguments have been read, so the platform and save folder are fixed before any
        /// script's Awake runs.
        /// </summary>
        public static int Run(string[] args, TextReader input, TextWriter output)
        {
            RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
            string data = "save";
            // Arguments are read in pairs, and a lone last argument is ignored. For example,
            // "--platform Android --data d" is read as two pairs.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                // A platform name that does not parse falls through to the next check. That check
                // prints usage, because the flag is not "--data".
                if (args[i] == "--platform" && Enum.TryParse(args[i + 1], out platform)) { continue; }
                // Any flag other than these two stops the run before a scene is built.
                if (args[i] != "--data") { output.WriteLine("usage: player [--platform NAME] [--data DIR]"); return 2; }
                data = args[i + 1];
            }
            Host.Reset(output, Path.GetFullPath(data), platform);
            Scenes.Register();
            Host.LoadScene("Title");
            // One idle frame gives the scripts woken by loading their Start and first Update
            // before the first command is read.
            Host.RunFrame(null, false, false);
            string line;
            // The loop ends when a script asks to quit or when input runs out. Both cases return
            // 0.
            while (!Host.QuitCalled && (line = input.ReadLine()) != null)
            {
                // The line is cut into at most three parts, and the third keeps the rest whole. So
                // "press Type.Method E (1)" gives the argument "E (1)".
                string[] p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines starting with # are skipped, so a command file can hold
                // notes.
                if (p.Length == 0 || p[0].StartsWith("#")) { continue; }
                switch (p[0])
                {
                    case "press": Press(p.Length > 1 ? p[1] : "", p.Length > 2 ? p[2] : null, output); break;
                    // A plain tap takes a frame with the mouse down and then a frame with it up,
                    // with no UI handler called.
                    case "click": Host.RunFrame(null, true, false); Host.RunFrame(null, false, true); break;
                    // Each key command is exactly one frame with that key down.
                    case "key": Host.RunFrame(p.Length > 1 ? p[1] : "", false, false); break;
                    case "wait": Wait(p.Length > 1 ? p[1] : "0"); break;
                    // The words after "show" are joined again with spaces, so "show
                    // RoomSpriteObj/17/E (1)" keeps its space.
                    case "show": Show(p.Length > 1 ? Resolve(string.Join(" ", p.Skip(1))) : null, output); break;
                    case "buttons": Buttons(output); break;
                    case "quit": return 0;
                    default: output.WriteLine(Usage); break;
                }
            }
            return 0;
        }

        static void Wait(string seconds)
        {
            // Seconds become frames at 60 per second, rounded. "wait 0.5" runs 30 frames, and
            // "wait 0.01" rounds 0.6 up to 1. The loop stops early once a script quits.
            int frames = (int)Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) * 60);
            for (int i = 0; i < frames && !Host.QuitCalled; i++) { Host.RunFrame(null, false, false); }
        }

        static MonoBehaviour[] Scripts()
        {
            // Covers every object, inactive ones included, but only MonoBehaviours whose class is
            // in the same assembly as GuiManager.
            return Host.Objects.SelectMany(Host.Components).OfType<MonoBehaviour>()
                .Where(c => c.GetType().Assembly == typeof(GuiManager).Assembly).ToArray();
        }

        /// <summary>A tap on a UI button bound to Type.Method: mouse down one frame, up (and the handler) the next.</summary>
        static void Press(string handler, string arg, TextWriter output)
        {
            string[] tm = handler.Split('.');
            // The handler must be exactly "Type.Method". The first script found with that class
            // name is used.
            MonoBehaviour target = tm.Length == 2 ? Scripts().FirstOrDefault(c => c.GetType().Name == tm[0]) : null;
            // The method is chosen by name and by parameter count: none without an argument, one
            // with it. With overloads, the first match wins.
            MethodInfo method = target?.GetType().GetMethods().FirstOrDefault(x => x.Name == tm[1] && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (method == null) { output.WriteLine("press: no handler " + handler + (arg == null ? "" : " taking an argument")); return; }
            object[] values = null;
            if (arg != null)
            {
                // The argument is converted by the parameter's type. A GameObject is found by
                // path, a string is passed as it is, and anything else goes through
                // Convert.ChangeType with the invariant culture, so "1.5" is read the same
                // everywhere.
                Type t = method.GetParameters()[0].ParameterType;
                object v = t == typeof(GameObject) ? Resolve(arg)
                    : t == typeof(string) ? arg : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
                // Only the GameObject lookup can give null here.
                if (v == null) { output.WriteLine("press: no object " + arg); return; }
                values = new[] { v };
            }
            Host.RunFrame(null, true, false);
            // The handler runs in the mouse-up frame, after that frame's Start calls and before
            // Update. Host.Call prints anything it throws instead of ending the run.
            Host.RunFrame(null, false, true, () => Host.Call(() => method.Invoke(target, values), handler));
        }

        /// <summary>An object by path ("a/b", the end of its path) or name, an active one first.</summary>
        static GameObject Resolve(string path)
        {
            // A "/" is put in front of both sides, so "B" matches ".../3/B" but not ".../3/AB".
            GameObject[] found = Host.Objects.Where(o => ("/" + PathOf(o)).EndsWith("/" + path)).ToArray();
            // Several objects can match. An active one is preferred, and otherwise the first in
            // creation order.
            return found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
        }

        static string PathOf(GameObject o)
        {
            // Builds the names from the root down, for example "CanvasObj/UIRootObj/44".
            return o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;
        }

        static void Buttons(TextWriter output)
        {
            foreach (Type t in Scripts().Select(c => c.GetType()).Distinct())
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    // Lists the public void methods declared on the class itself, not inherited
                    // ones or property accessors, that take at most one argument. This is the set
                    // that press can call.
                    if (m.ReturnType == typeof(void) && !m.IsSpecialName && ps.Length <= 1)
                    {
                        output.WriteLine(t.Name + "." + m.Name + (ps.Length == 1 ? " <" + ps[0].ParameterType.Name + ">" : ""));
                    }
                }
            }
        }

        /// <summary>Prints the active objects (inactive subtrees left out) with what a person would see.</summary>
        static void Show(GameObject from, TextWriter output)
        {
            // A named object prints from depth 0 only if it is active in the hierarchy. With no
            // object given, every root is printed.
            if (from != null) { if (from.activeInHierarchy) { Show(from, 0, output); } return; }
            foreach (GameObject root in Host.Roots) { Show(root, 0, output); }
        }

        static void Show(GameObject o, int depth, TextWriter output)
        {
            // Only activeSelf is checked here, because the recursion never enters an inactive
            // parent.
            if (!o.activeSelf) { return; }
            StringBuilder s = new StringBuilder(new string(' ', depth * 2) + o.name);
            foreach (Component c in Host.Components(o))
            {
                // Newlines are escaped so each object stays on one line. Each component is
                // reported by the first branch that fits it. An Animator with no State, a silent
                // unmuted AudioSource and an enabled Button add nothing.
                if (c is Text text) { s.Append(" [Text \"" + text.text.Replace("\n", "\\n") + "\"]"); }
                else if (c is Image image) { s.Append(" [Image " + (image.sprite ? image.sprite.name : "none") + "]"); }
                else if (c is Animator animator && animator.State != null) { s.Append(" [Animator " + animator.State + "]"); }
                else if (c is AudioSource audio && (audio.isPlaying || audio.mute)) { s.Append(" [AudioSource" + (audio.isPlaying ? " playing" : "") + (audio.mute ? " muted" : "") + "]"); }
                else if (c is AmplifyColorEffect effect) { s.Append(" [AmplifyColorEffect " + (effect.enabled ? "on LUT " + (effect.LutTexture ? effect.LutTexture.name : "none") : "off") + "]"); }
                else if (c is Button button && !button.enabled) { s.Append(" [Button off]"); }
                else if (c is AdfurikunSampleC ad) { s.Append(" [native ad " + ad.State + "]"); }
            }
            output.WriteLine(s);
            // Children are printed in transform order, indented two spaces more than their parent.
            foreach (Transform child in o.transform) { Show(child.gameObject, depth + 1, output); }
        }
    }
}
