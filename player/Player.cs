// The start: a console host doing Unity's part for the game. It loads scene 0, runs frames of
// 0.02 s and turns typed commands into touches, keys, tilt and keyboard text; `show` prints what the
// screen shows.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	/// <summary>
	/// Length of one frame in seconds. Every command advances time in whole frames of this size, so
	/// `wait 1` runs 50 frames.
	/// </summary>
	public const float Step = 0.02f;
	readonly TextWriter output;
	public bool Quit;

	public Player(TextWriter output, string prefs, int width = 480, int height = 320, bool keys = false)
	{
		this.output = output;
		// Sets the invariant culture so float.Parse reads command numbers such as 0.5 with a dot,
		// and printed vectors and rectangles use the same format.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset replaces Report with a no-op, so Report has to be assigned after it.
		Host.Reset();
		// Prints every host message. A `quit` report also sets Quit, which ends the input loop in
		// Main.
		Host.Report = s => { output.WriteLine(s); if (s == "quit") Quit = true; };
		Host.SetScreen(width, height);
		Host.SetPrefsPath(prefs);
		Scenes.keys = keys;
		Scenes.Register();
		// One frame runs before any command is read. Host.Frame ends by loading a pending level,
		// if there is one.
		Application.LoadLevel(0);
		Host.Frame(Step);
	}

	public static void Main(string[] args)
	{
		string prefs = "PlayerPrefs.json";
		int w = 480, h = 320;
		bool keys = false;
		// `--prefs` and `--screen` each consume the next argument. `--screen 800x600` gives width
		// 800 and height 320 is replaced by 600. Unknown arguments are ignored.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--keys") keys = true;
			else if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--screen") { string[] s = args[++i].Split('x'); w = int.Parse(s[0]); h = int.Parse(s[1]); }
		}
		Player p = new Player(Console.Out, prefs, w, h, keys);
		string line;
		// Stops on Quit or at the end of input.
		while (!p.Quit && (line = Console.ReadLine()) != null)
		{
			// A missing number (IndexOutOfRange), an unknown key name (ArgumentException from
			// Enum.Parse), a bad number or an unknown command (FormatException) prints the usage
			// line. Other exceptions propagate.
			try { p.Run(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, key NAME, hold NAME S, tilt Y, type TEXT, wait S, show, quit"); }
		}
	}

	void Frames(float seconds)
	{
		// Runs round(seconds / Step) frames, but at least one: 1 s gives 50 frames, 0.001 s gives
		// 1 frame.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Step)); i++) Host.Frame(Step);
	}

	/// <summary>Runs one command; each takes at least one frame.</summary>
	public void Run(string line)
	{
		// Splits only at the first space, so `type` keeps the rest of its text intact, spaces
		// included.
		string[] a = line.Trim().Split(' ', 2);
		string rest = a.Length > 1 ? a[1] : "";
		// Keeps only the tokens that parse as numbers, so `hold Left 0.5` gives n = [0.5]. `type`
		// skips parsing, so its text is never read as numbers.
		float[] n = a[0] == "type" ? new float[0] : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(s => float.TryParse(s, out _)).Select(float.Parse).ToArray();
		switch (a[0])
		{
			case "tap":
				// A tap is two frames: one Began, then one Ended at the same point.
				Touch(TouchPhase.Began, n[0], n[1]);
				Touch(TouchPhase.Ended, n[0], n[1]);
				break;
			case "drag":
				Touch(TouchPhase.Began, n[0], n[1]);
				// Ten Moved frames at evenly spaced points, then Ended at the end point: 12 frames
				// in all. For `drag 0 0 100 50` the first Moved is at (10, 5) and the tenth is at
				// (100, 50).
				for (int i = 1; i <= 10; i++) Touch(TouchPhase.Moved, n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
				Touch(TouchPhase.Ended, n[2], n[3]);
				break;
			case "key":
				// Records only a release of the key, with no held frames.
				Host.SetKey(Key(rest), false);
				Host.Frame(Step);
				break;
			case "hold":
				KeyCode k = Key(rest.Split(' ')[0]);
				// Holds the key for round(S / Step) frames, then releases it in one more frame:
				// `hold Left 0.5` gives 25 held frames plus 1. For S below 0.01 only the release
				// frame runs.
				for (int i = 0; i < Math.Round(n[0] / Step); i++) { Host.SetKey(k, true); Host.Frame(Step); }
				Host.SetKey(k, false);
				Host.Frame(Step);
				break;
			case "tilt":
				// Only the Y axis is set. The value stays until the next `tilt` command.
				Host.SetAcceleration(new Vector3(0, n[0], 0));
				Host.Frame(Step);
				break;
			case "type":
				Host.CloseKeyboard(rest);
				Host.Frame(Step);
				break;
			case "wait":
				Frames(n[0]);
				break;
			case "show":
				Show();
				Host.Frame(Step);
				break;
			case "quit":
				Quit = true;
				break;
			// An empty line, like `quit`, runs no frame.
			case "":
				break;
			default:
				throw new FormatException();
		}
	}

	/// <summary>
	/// Case-insensitive. A name that is not a KeyCode throws ArgumentException, which Main turns
	/// into the usage line.
	/// </summary>
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name.Trim(), true); }

	static void Touch(TouchPhase phase, float x, float y)
	{
		Host.SetTouch(phase, new Vector2(x, y));
		// The release is also reported as a mouse-up, so scripts that read the mouse see it as
		// well.
		if (phase == TouchPhase.Ended) Host.SetMouseUp();
		Host.Frame(Step);
	}

	/// <summary>
	/// Uses FindObjectsOfType, so only live, active scene objects are listed; prefabs are not.
	/// </summary>
	static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	/// <summary>Prints what a person would see and hear now.</summary>
	public void Show()
	{
		output.WriteLine("scene " + Application.loadedLevel + (Time.timeScale == 0 ? ", time stopped" : ""));
		foreach (GUITexture t in All<GUITexture>().Where(t => t.enabled))
			output.WriteLine("  picture " + t.gameObject.name + ": " + (t.texture == null ? "-" : t.texture.name) + " " + t.pixelInset);
		foreach (Renderer r in All<Renderer>())
			if (r.material.GetTexture("_MainTex") is Texture tex) output.WriteLine("  picture " + r.gameObject.name + ": " + tex.name);
		foreach (GUIText t in All<GUIText>().Where(t => t.enabled && t.text != "")) output.WriteLine("  text " + t.gameObject.name + ": " + t.text);
		foreach (TextMesh t in All<TextMesh>()) output.WriteLine("  text " + t.gameObject.name + ": " + t.text);
		foreach (string l in GUI.labels) output.WriteLine("  label " + l);
		foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => b.enabled))
		{
			// Uses reflection: any enabled behaviour with a public touchData field has each entry
			// printed as its act name and pixel rectangle.
			if (b.GetType().GetField("touchData")?.GetValue(b) is IEnumerable areas)
				foreach (object d in areas) output.WriteLine("  touch " + Field(d, "act") + " " + Pixels(d, "_x1", "_y1", "_x2", "_y2"));
			// These two handlers carry no touchData, so their button areas are written out here as
			// screen fractions.
			if (b is ResetControl) output.WriteLine("  touch yes " + Pixels(null, .30f, .04f, .43f, .12f) + ", no " + Pixels(null, .57f, .04f, .66f, .12f));
			if (b is ResetTouchHandler) output.WriteLine("  touch default " + Pixels(null, .45f, .35f, .64f, .44f) + ", cancel " + Pixels(null, .73f, .35f, .86f, .44f));
		}
		// Only looping sources that are playing count as music.
		foreach (AudioSource s in All<AudioSource>().Where(s => s.loop && s.isPlaying))
			output.WriteLine("  music " + s.clip.name + " at volume " + s.volume + (AudioListener.pause ? ", paused" : "") + (AudioListener.volume == 0 ? ", muted" : ""));
		foreach (string name in new[] { "Seal(Clone)", "Iceberg(Clone)", "MainCamera" })
			if (GameObject.Find(name) is GameObject g && g != null)
				output.WriteLine("  " + name + " at " + g.transform.position + " angle " + g.transform.localEulerAngles);
		// Fish are picked by a tag ending in "Fish". Clones keep the tag of their prefab.
		foreach (Rigidbody r in All<Rigidbody>().Where(r => r.gameObject.tag.EndsWith("Fish")))
			output.WriteLine("  " + r.gameObject.name + " at " + r.transform.position);
	}

	static object Field(object o, string name) { return o.GetType().GetField(name).GetValue(o); }
	static string Pixels(object d, params object[] f)
	{
		// Without d, the arguments are the fractions themselves; with d, they name float fields of
		// d.
		float[] v = f.Select(x => d == null ? (float)x : (float)Field(d, (string)x)).ToArray();
		// Fractions become pixels: .35 .60 .65 .72 on 480x320 gives x 168, y 192, width 144,
		// height 38.4.
		return new Rect(v[0] * Screen.width, v[1] * Screen.height, (v[2] - v[0]) * Screen.width, (v[3] - v[1]) * Screen.height).ToString();
	}
}
