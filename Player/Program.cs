/*
 * Hosts the game as a console program: Main loads player prefs, starts the local promo-code server
 * and points the promo address at it, registers Scenes.Build as the scene loader and loads the
 * first scene. It then reads one command per line and hands it to Run, which turns clicks, drags,
 * keys and waits into Input changes and Engine frames, or prints the screen, objects, gizmos or
 * prefs. The loop ends on quit, at the end of input or on a quit request from the game, and only
 * then are prefs saved.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The engine host: loads a scene, then reads one command a line from standard input.</summary>
public static class Program
{
	public const string PromoService = "http://www.promo-service.example";

	public static int Main(string[] args)
	{
		string prefsFile = Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.json";
		PlayerPrefs.LoadFrom(prefsFile);
		// the promo-code service stand-in, reached through the address written in the scripts
		string codes = Environment.GetEnvironmentVariable("PROMO_CODES") ?? Path.Combine(Resources.Folder, "..", "stubs", "PromoServer", "codes.txt");
		using var promo = new PromoServer(codes);
		// Requests the scripts send to PromoService go to the local server's port instead; TryAdd
		// keeps any mapping already present.
		WWW.AddressMap.TryAdd(PromoService, promo.Address);
		Engine.SceneLoader = Scenes.Build;
		// A scene name given as the first argument replaces the splash screen, e.g. a level such
		// as S1L1.
		Engine.LoadScene(args.Length > 0 ? args[0] : "00_splashScreen");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			// Only bad numbers, missing arguments and unknown keys or scripts are caught and
			// echoed with a leading ?; any other exception leaves Main before the prefs are saved.
			try { Run(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + line + ": " + e.Message); }
		}
		PlayerPrefs.SaveTo(prefsFile);
		return 0;
	}

	/// <summary>
	/// Invariant culture, so 0.5 parses the same whatever the machine's locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>Runs one command; the tests drive the game through it as a player would.</summary>
	public static void Run(string line)
	{
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		switch (a[0])
		{
			case "wait": Engine.Run(F(a[1])); break;
			// Press and release each run one frame, so a click takes two.
			case "click": Press(F(a[1]), F(a[2])); Release(F(a[1]), F(a[2])); break;
			case "hold": Press(F(a[1]), F(a[2])); Engine.Run(F(a[3])); Release(F(a[1]), F(a[2])); break;
			case "drag":
				float x1 = F(a[1]), y1 = F(a[2]), x2 = F(a[3]), y2 = F(a[4]);
				// The drag lasts a[5] seconds, 0.5 by default, i.e. 30 frames at 1/60 s, and never
				// fewer than 1; the pointer moves in equal steps, reaches x2, y2 on the last one,
				// then one more frame releases there.
				int frames = Math.Max(1, (int)Math.Round((a.Length > 5 ? F(a[5]) : 0.5f) / Engine.FrameTime));
				Press(x1, y1);
				for (int i = 1; i <= frames; i++) { Input.SetMouse(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames, true); Engine.Frame(); }
				Release(x2, y2);
				break;
			case "key":
				var key = Enum.Parse<KeyCode>(a[1], true);
				Input.SetKey(key, true);
				Engine.Frame();
				// The press frame counts toward the duration, so key space 0.5 holds for 30 frames
				// in all; the release is set without a frame and is seen on the next one.
				if (a.Length > 2) Engine.Run(F(a[2]) - Engine.FrameTime);
				Input.SetKey(key, false);
				break;
			// The rest of the line is typed as it stands, spaces included, with each two-character
			// \b turned into a backspace.
			case "type": Input.Type(line.Substring(line.IndexOf(' ') + 1).Replace("\\b", "\b")); Engine.Frame(); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); break;
			case "screen": foreach (var d in GUI.Drawn) Console.WriteLine(d); break;
			case "objects": Objects(); break;
			case "gizmos":
				Gizmos.Drawn.Clear();
				Engine.Broadcast("OnDrawGizmos", null);
				foreach (var g in Gizmos.Drawn) Console.WriteLine(g);
				break;
			// Floats print with up to three decimals and newlines inside strings are escaped, so
			// each pref stays on one output line.
			case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine($"{p.Key} = {(p.Value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : p.Value.ToString().Replace("\n", "\\n"))}"); break;
			case "add":
				var type = typeof(appType).Assembly.GetType(a[1]) ?? throw new ArgumentException("no script named " + a[1]);
				new GameObject(a[1]).AddComponent(type);
				break;
			case "load": Engine.LoadScene(a[1]); break;
			case "size": Screen.width = (int)F(a[1]); Screen.height = (int)F(a[2]); break;
			default: Console.WriteLine("? unknown command: " + a[0]); break;
		}
	}

	static void Press(float x, float y) { Input.SetMouse(x, y, true); Engine.Frame(); }
	static void Release(float x, float y) { Input.SetMouse(x, y, false); Engine.Frame(); }

	static void Objects()
	{
		var cam = Camera.main;
		foreach (var go in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject))
		{
			string screen = "";
			if (cam != null)
			{
				var p = cam.WorldToScreenPoint(go.transform.position);
				// Screen y is flipped so the origin is top left; points behind the camera get no
				// screen position.
				if (p.z > 0) screen = $" screen ({p.x:0}, {Screen.height - p.y:0})";
			}
			// Only components on the object itself count, not those of its children, and playing
			// audio sources are marked.
			var parts = go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go && !(c is Transform))
				.Select(c => c is AudioSource s && s.isPlaying ? "AudioSource(playing)" : c.GetType().Name);
			Console.WriteLine($"{go.name} [{go.tag}, layer {go.layer}] at {go.transform.position}{screen}: {string.Join(", ", parts)}");
		}
	}
}
