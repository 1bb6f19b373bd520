// Drives a scene through the start's own commands, and catches what the game prints.
using System;
using System.IO;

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

	/// <summary>Runs as Run does with one of the start's settings (environment variables), then clears it.</summary>
	public static string RunWith (string setting, string value, string scene, params string[] commands)
	{
		Environment.SetEnvironmentVariable (setting, value);
		try {
			return Run (scene, commands);
		} finally {
			Environment.SetEnvironmentVariable (setting, null);
		}
	}
}
