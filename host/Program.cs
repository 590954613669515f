// The start: the engine's host part. It builds scenes from the table in Scenes.cs, runs frames and
// takes the user's input as typed commands on stdin (see README.md), printing each scene it
// loads, each URL opened and each file the game writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<string, DateTime> written = new Dictionary<string, DateTime> ();

	public static int Main (string[] args)
	{
		Engine.SceneBuilder = Scenes.Build;
		Resources.PrefabScripts = Scenes.PrefabScripts;
		Snapshot (false);
		Engine.LoadLevel ("Loading_scene");
		string line;
		while ((line = Console.In.ReadLine ()) != null && !Application.isQuitting) {
			line = line.Trim ();
			if (line.Length > 0) Console.WriteLine ("> " + line);
			if (!Run (line)) break;
		}
		return 0;
	}

	/// <summary>Runs one typed command; false ends the run.</summary>
	public static bool Run (string line)
	{
		var parts = line.Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		var rest = parts.Length > 1 ? parts[1] : "";
		switch (parts[0]) {
		case "wait":
			for (int n = (int)Math.Round (float.Parse (rest, CultureInfo.InvariantCulture) / Time.deltaTime); n > 0 && !Application.isQuitting; n--) Frame ();
			break;
		case "click":
			var xy = rest.Split (' ');
			float x, y;
			if (xy.Length == 2 && float.TryParse (xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse (xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				Input.PointAt (x, y);
			} else {
				var target = Engine.Find (rest);
				if (target == null) { Console.WriteLine ("no object " + rest); break; }
				Input.PointAt (target.transform.position.x, target.transform.position.y);
			}
			Frame ();
			Input.PressButton (0);
			Frame ();
			Input.ReleaseButton (0);
			Frame ();
			break;
		case "drag":
			var move = rest.Split (' ');
			var held = move.Length == 3 ? Engine.Find (move[0]) : null;
			float dx, dy;
			if (held == null || !float.TryParse (move[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx) || !float.TryParse (move[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) { Console.WriteLine ("drag NAME DX DY"); break; }
			Input.PointAt (held.transform.position.x, held.transform.position.y);
			Frame ();
			Input.PressButton (0);
			Frame ();
			Input.PointAt (held.transform.position.x + dx, held.transform.position.y + dy);
			Frame ();
			Input.ReleaseButton (0);
			Frame ();
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse (rest, true, out key)) { Console.WriteLine ("no key " + rest); break; }
			Input.PressKey (key);
			Frame ();
			break;
		case "type":
			Input.inputString = rest;
			Frame ();
			break;
		case "show":
			var o = Engine.Find (rest);
			if (o == null) { Console.WriteLine ("no object " + rest); break; }
			var texture = o.renderer.material.mainTexture;
			Console.WriteLine (rest + ": position " + o.transform.position + " texture " + (texture == null ? "none" : texture.name) + (o.renderer.enabled ? "" : " (hidden)") + " text \"" + o.GetComponent<TextMesh> ().text + "\"");
			if (o.animation.lastPlayed != "" || o.audio.isPlaying) // what it last played, and the sound it plays
				Console.WriteLine (rest + ":" + (o.animation.lastPlayed == "" ? "" : " animation " + o.animation.lastPlayed)
					+ (o.audio.isPlaying ? " sound " + (o.audio.clip == null ? "none" : o.audio.clip.name) + " volume " + o.audio.volume.ToString ("0.00", CultureInfo.InvariantCulture) : ""));
			break;
		case "quit":
			Application.Quit ();
			return false;
		default:
			Console.WriteLine ("unknown command: " + parts[0] + " (wait S, click NAME, click X Y, drag NAME DX DY, key K, type TEXT, show NAME, quit)");
			break;
		}
		return true;
	}

	static void Frame ()
	{
		Engine.Frame ();
		Snapshot (true);
	}

	/// <summary>Prints each file under persistentDataPath the game wrote since the last look.</summary>
	static void Snapshot (bool print)
	{
		foreach (var file in Directory.GetFiles (Application.persistentDataPath)) {
			var time = File.GetLastWriteTimeUtc (file);
			DateTime was;
			if (written.TryGetValue (file, out was) && was == time) continue;
			written[file] = time;
			if (print) Console.WriteLine ("file written: " + Path.GetFileName (file));
		}
	}
}
