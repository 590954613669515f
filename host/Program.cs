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
		Resources.PrefabParts = Scenes.PrefabParts;
		Animation.ClipTime = Scenes.ClipTime;
		Animation.ClipEndY = Scenes.ClipEndY;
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
			// drag NAME DX DY: from the object by DX,DY; drag X Y X Y ...: through world points
			var move = rest.Split (' ');
			var held = Engine.Find (move[0]);
			var path = new List<float> ();
			foreach (var v in move.Skip (held == null ? 0 : 1)) {
				float value;
				if (!float.TryParse (v, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) { path.Clear (); break; }
				path.Add (value);
			}
			if (held != null && path.Count == 2)
				path = new List<float> { held.transform.position.x, held.transform.position.y, held.transform.position.x + path[0], held.transform.position.y + path[1] };
			if (path.Count < 4 || path.Count % 2 == 1) { Console.WriteLine ("drag NAME DX DY, or drag X Y X Y ..."); break; }
			Input.PointAt (path[0], path[1]);
			Frame ();
			Input.PressButton (0);
			for (int i = 2; i + 1 < path.Count; i += 2) {
				Frame ();
				Input.PointAt (path[i], path[i + 1]);
			}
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
			var at = rest.Split (' ');
			float sx = 0, sy = 0;
			if (at.Length == 2 && float.TryParse (at[0], NumberStyles.Float, CultureInfo.InvariantCulture, out sx) && float.TryParse (at[1], NumberStyles.Float, CultureInfo.InvariantCulture, out sy)) {
				// what is at a spot: the object the pointer would be over, then the others there
				var under = Engine.At (sx, sy);
				var root = under == null ? null : under.transform;
				while (root != null && root.parent != null) root = root.parent;
				if (under == null) Console.WriteLine ("nothing at " + rest);
				else Show (rest + ": " + PathOf (under.transform), under);
				foreach (var other in Engine.Objects.Where (g => g.transform.parent == null && g.transform.position.x == sx && g.transform.position.y == sy && g.transform != root).ToList ())
					Show (rest + ": " + other.name, other);
				break;
			}
			var o = Engine.Find (rest);
			if (o == null) { Console.WriteLine ("no object " + rest); break; }
			Show (rest + ":", o);
			break;
		case "quit":
			Application.Quit ();
			return false;
		default:
			Console.WriteLine ("unknown command: " + parts[0] + " (wait S, click NAME, click X Y, drag NAME DX DY, drag X Y X Y..., key K, type TEXT, show NAME, show X Y, quit)");
			break;
		}
		return true;
	}

	/// <summary>Prints an object's position, texture name, "(hidden)" when its renderer is off, its
	/// text, and the clip its sound plays and at what volume; then the animation it last played.</summary>
	static void Show (string label, GameObject o)
	{
		var texture = o.renderer.material.mainTexture;
		var sound = o.audio;
		Console.WriteLine (label + " position " + o.transform.position + " texture " + (texture == null ? "none" : texture.name) + (o.renderer.enabled ? "" : " (hidden)") + " text \"" + o.GetComponent<TextMesh> ().text + "\"" + (sound.isPlaying ? " playing " + (sound.clip == null ? "none" : sound.clip.name) + " volume " + sound.volume.ToString ("0.00", CultureInfo.InvariantCulture) : ""));
		if (o.animation.lastPlayed != "") Console.WriteLine (label + " animation " + o.animation.lastPlayed);
	}

	static string PathOf (Transform t)
	{
		return t.parent == null ? t.name : PathOf (t.parent) + "/" + t.name;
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
