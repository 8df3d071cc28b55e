using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>Runs the player as a user does: commands in, what it prints out, in a data folder of its own.</summary>
    public sealed class Play
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "escape-test-" + Guid.NewGuid().ToString("N"));
        public string Output = "";

        public Play Run(string commands, string platform = null)
        {
            StringWriter output = new StringWriter();
            List<string> args = new List<string> { "--data", Data };
            if (platform != null) { args.AddRange(new[] { "--platform", platform }); }
            Player.Program.Run(args.ToArray(), new StringReader(commands), output);
            Output = output.ToString();
            Assert.DoesNotContain("error in", Output);
            return this;
        }

        /// <summary>The saved PlayerPrefs value of a key, or null.</summary>
        public string Pref(string key)
        {
            string file = Path.Combine(Data, "PlayerPrefs.txt");
            if (!File.Exists(file)) { return null; }
            string line = File.ReadAllLines(file).FirstOrDefault(l => l.Split('\t')[1] == key);
            return line?.Split('\t')[2];
        }

        /// <summary>Writes saved values, as an earlier run of the game would have left them.</summary>
        public Play Save(params (string key, object value)[] values)
        {
            Directory.CreateDirectory(Data);
            File.AppendAllLines(Path.Combine(Data, "PlayerPrefs.txt"),
                values.Select(v => (v.value is float ? "f" : "i") + "\t" + v.key + "\t" + Convert.ToString(v.value, System.Globalization.CultureInfo.InvariantCulture)));
            return this;
        }

        /// <summary>What the last `show` of this object printed, or the one `back` before it.</summary>
        public string Tree(string name, int back = 0)
        {
            string[] lines = Output.Replace("\r", "").Split('\n');
            Predicate<string> names = l => l.StartsWith(name + " [") || l.TrimEnd() == name;
            int top = Array.FindLastIndex(lines, names);
            for (int i = 0; i < back && top > 0; i++) { top = Array.FindLastIndex(lines, top - 1, names); }
            if (top < 0) { return null; }
            int end = top + 1;
            while (end < lines.Length && lines[end].StartsWith(" ")) { end++; }
            return string.Join("\n", lines[top..end]);
        }

        /// <summary>The line of the last `show` that names this object.</summary>
        public string Line(string name)
        {
            return Output.Split('\n').LastOrDefault(l => l.TrimStart().StartsWith(name + " ") || l.Trim() == name);
        }
    }

    /// <summary>What a user types for the usual ways into and out of the game.</summary>
    public static class Steps
    {
        public static string Clicks(int n)
        {
            return string.Concat(Enumerable.Repeat("click\n", n));
        }

        /// <summary>New Game, Start, then the opening story clicked through (five lines, two taps each).</summary>
        public static readonly string NewGame = "press TitleScript.PushGameStart 1\npress TitleScript.PushLoadButton\nwait 1\n" + Clicks(10) + "wait 1\n";

        /// <summary>Continue, Start, then the two-line title story.</summary>
        public static readonly string Continue = "press TitleScript.PushGameStart 0\npress TitleScript.PushLoadButton\nwait 1\n" + Clicks(4) + "wait 1\n";

        /// <summary>Escape twice in the game, then the Inter scene's button back to the title.</summary>
        public static readonly string ToTitle = "key Escape\nkey Escape\nwait 0.1\npress InterScript.SetLoadTitle\nwait 0.1\n";
    }
}
