// The start: does the host's part that the Unity editor's scenes and event system do. It builds
// the chosen scene's objects in code, then reads one command a line from standard input and runs
// frames of 1/60 s. Usage: dotnet run --project example -- archery|city|intro|menu
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public const float Frame = 1f / 60f;

	/// <summary>The script each button's OnClick points at in the scene.</summary>
	public static readonly Dictionary<GameObject, MonoBehaviour> OnClick = new Dictionary<GameObject, MonoBehaviour> ();

	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
	{
		{ "archery", ArcheryScene.Build },
		{ "city", CityScene.Build },
		{ "intro", IntroMenuScenes.BuildIntro },
		{ "menu", IntroMenuScenes.BuildMenu },
	};

	public static int Main (string[] args)
	{
		if (args.Length != 1 || !scenes.ContainsKey (args [0])) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- " + string.Join ("|", scenes.Keys));
			return 2;
		}
		Load (args [0]);
		string line;
		while ((line = Console.In.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("bad command: " + line + " (" + e.Message + ")");
			}
		}
		return 0;
	}

	/// <summary>A fresh start of the player with this scene loaded and woken.</summary>
	public static void Load (string scene)
	{
		EngineHost.Reset ();
		OnClick.Clear ();
		PlayerPrefs.DeleteAll ();
		// the player's saved game from earlier play: PREFS="key=value;..." (whole numbers as ints)
		foreach (string entry in (Environment.GetEnvironmentVariable ("PREFS") ?? "").Split (';', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = entry.Split ('=', 2);
			if (int.TryParse (kv [1], out int n))
				PlayerPrefs.SetInt (kv [0], n);
			else
				PlayerPrefs.SetString (kv [0], kv [1]);
		}
		EngineHost.BeginLoad ();
		scenes [scene] ();
		EngineHost.EndLoad ();
		Step (1);
	}

	public static void Step (int frames)
	{
		for (int i = 0; i < frames; i++)
			EngineHost.Step (Frame);
	}

	/// <summary>Runs one typed command, then one frame (wait runs its own frames).</summary>
	public static void Run (string line)
	{
		string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w [0].StartsWith ("#"))
			return;
		switch (w [0]) {
		case "touch": EngineHost.TouchDown (F (w [1]), F (w [2])); break;
		case "drag": EngineHost.TouchDrag (F (w [1]), F (w [2])); break;
		case "lift": EngineHost.TouchUp (); break;
		case "key": EngineHost.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), w [1], true)); break;
		case "tap": Tap (Find (w [1]), w [2], w.Length > 3 ? w [3] : null); break;
		case "move": Find (w [1]).transform.position = new Vector3 (F (w [2]), F (w [3]), F (w [4])); break;
		case "wait": Step ((int)Math.Round (F (w [1]) / Frame)); return;
		case "screen": EngineHost.DrawScreen (); return;
		case "show": Console.WriteLine (Show (Find (w [1]))); return;
		default: Console.WriteLine ("unknown command: " + w [0]); return;
		}
		Step (1);
	}

	static float F (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	/// <summary>The scene object of that name, active ones first.</summary>
	public static GameObject Find (string name)
	{
		GameObject go = EngineHost.Objects.OrderBy (o => !o.activeInHierarchy).FirstOrDefault (o => o.name == name);
		if (go == null)
			throw new ArgumentException ("no object named " + name);
		return go;
	}

	/// <summary>What a button, event trigger or animation event does: calls the method on the object's scripts,
	/// else on the script its OnClick points at.</summary>
	static void Tap (GameObject go, string method, string arg)
	{
		if (!go.activeInHierarchy || go.GetComponent<Button> () is Button button && !button.interactable) {
			Console.WriteLine (go.name + " cannot be tapped now");
			return;
		}
		object value = arg == null ? null : int.TryParse (arg, out int i) ? (object)i : arg;
		IEnumerable<MonoBehaviour> scripts = go.GetComponents<MonoBehaviour> ();
		if (OnClick.TryGetValue (go, out MonoBehaviour handler))
			scripts = scripts.Append (handler);
		foreach (MonoBehaviour b in scripts) {
			if (arg == null ? EngineHost.Send (b, method) : EngineHost.Send (b, method, value))
				return;
		}
		Console.WriteLine ("no method " + method + " on " + go.name);
	}

	public static string Show (GameObject go)
	{
		string s = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position;
		if (!go.transform.eulerAngles.Equals (Vector3.zero))
			s += ", rotation " + go.transform.eulerAngles;
		if (go.GetComponent<AudioSource> () is AudioSource a)
			s += ", volume " + a.volume.ToString ("0.00", CultureInfo.InvariantCulture);
		if (go.GetComponent<Text> () is Text t)
			s += ", text \"" + t.text + "\"";
		if (go.GetComponent<TextMesh> () is TextMesh m)
			s += ", text \"" + m.text + "\"";
		if (go.GetComponent<Button> () is Button b)
			s += b.interactable ? ", interactable" : ", not interactable";
		if (go.GetComponent<Image> () is Image im)
			s += ", fill " + im.fillAmount.ToString (CultureInfo.InvariantCulture);
		return s;
	}

	// ---- scene building: what the scene file and the inspector hold ----

	public static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform);
		if (!active)
			go.SetActive (false);
		return go;
	}

	public static GameObject Make (string name, Vector3 position, GameObject parent = null, bool active = true)
	{
		GameObject go = Make (name, parent, active);
		go.transform.position = position;
		return go;
	}

	/// <summary>A UI object with a Text (and other components) under the canvas.</summary>
	public static Text Label (string name, GameObject parent, bool active = true) => Make (name, parent, active).AddComponent<Text> ();

	/// <summary>Sets an inspector field, private serialized ones too.</summary>
	public static T Set<T> (T target, string field, object value)
	{
		for (Type t = target.GetType (); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField (field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) {
				f.SetValue (f.IsStatic ? null : target, value);
				return target;
			}
		}
		throw new ArgumentException ("no field " + field + " on " + target.GetType ().Name);
	}

	public static AudioClip Clip (string name) => AudioClip.Create (name, 1, 1, 44100, false);
}
