// Drives a scene through the start's own commands, and catches what the game prints.
using System;
using System.IO;
using System.Linq;

static class Play
{
	/// <summary>Loads the scene, runs the typed commands and returns what was printed.</summary>
	public static string Run (string scene, params string[] commands)
	{
		StringWriter output = new StringWriter ();
		TextWriter old = Console.Out;
		Console.SetOut (output);
		try {
			if (scene != null)
				Host.Load (scene);
			foreach (string c in commands)
				Host.Run (c);
		} finally {
			Console.SetOut (old);
		}
		return output.ToString ();
	}

	/// <summary>Runs as Run does with the start's settings (environment variables, "NAME=value ..."), then clears them.</summary>
	public static string RunWith (string settings, string scene, params string[] commands)
	{
		string[][] pairs = settings.Split (' ', StringSplitOptions.RemoveEmptyEntries).Select (p => p.Split ('=', 2)).ToArray ();
		foreach (string[] p in pairs)
			Environment.SetEnvironmentVariable (p [0], p [1]);
		try {
			return Run (scene, commands);
		} finally {
			foreach (string[] p in pairs)
				Environment.SetEnvironmentVariable (p [0], null);
		}
	}
}
