using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a scene with typed commands (';' between them) and reads what `show` printed.</summary>
static class Play
{
	// Map2 with the target ahead of the player moved out of the way.
	public const string Map2 = "pref LMN 2;load Map2;move Target1 -500 1 -500;frames 1;";

	public static string Run(string scene, string commands) { return Host.Run(scene, commands.Replace(';', '\n')); }

	// The last block that `show NAME` printed.
	static string Block(string output, string name)
	{
		int i = output.LastIndexOf("\n" + name + " active=");
		Assert.True(i >= 0, "no show of " + name + " in:\n" + output);
		string[] lines = output.Substring(i + 1).Split('\n');
		return string.Join("\n", lines.Take(1).Concat(lines.Skip(1).TakeWhile(l => l.StartsWith("  "))));
	}

	public static string Val(string output, string name, string key)
	{
		Match m = Regex.Match(Block(output, name), @"(?<=[ :])" + key + @"=(\([^)]*\)|\{[^}]*\}|\S+)");
		Assert.True(m.Success, key + " not shown for " + name);
		return m.Groups[1].Value;
	}

	public static float Num(string output, string name, string key) { return float.Parse(Val(output, name, key), CultureInfo.InvariantCulture); }

	public static float[] Vec(string output, string name, string key)
	{
		return Val(output, name, key).Trim('(', ')').Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
	}

	public static bool Active(string output, string name) { return Val(output, name, "active") == "True"; }

	public static int Count(string output, string line) { return output.Split('\n').Count(l => l.TrimEnd() == line); }
}
