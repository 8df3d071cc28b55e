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

        /// <summary>The line of the last `show` that names this object.</summary>
        public string Line(string name)
        {
            return Output.Split('\n').LastOrDefault(l => l.TrimStart().StartsWith(name + " ") || l.Trim() == name);
        }
    }
}
