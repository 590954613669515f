// The engine's host part: which scripts each scene holds, with the inspector values the scripts
// need, and the prefabs (paths and the scripts each carries). Scenes' art is not here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	static readonly string[] shopEntries = { "buy_clock", "buy_column", "buy_door", "buy_elements", "buy_flowers", "buy_ground", "buy_lamps", "buy_roof", "buy_stairs", "buy_steps", "buy_walls", "buy_window", "buy_wps", "buy_wps_ground" };

	static readonly Dictionary<string, Type[]> table = new Dictionary<string, Type[]> {
		{ "Loading_scene", new[] { typeof(Loading), typeof(music_sounds_load), typeof(saveGame), typeof(h_darkScreen), typeof(cursor), typeof(quit), typeof(soundCard), typeof(dontDestroy) } },
		{ "startMenu_scene", new[] { typeof(sm_start_buton), typeof(sm_button_options), typeof(sm_button_houses), typeof(sm_button_exit), typeof(sm_wizard), typeof(EnterYourName), typeof(window_options), typeof(window_myHouses), typeof(window_exit), typeof(music_sounds_sm) } },
		{ "story_scene", new[] { typeof(movie), typeof(music_sounds_story) } },
		{ "house_loc_scene", new[] { typeof(h_menu_shop), typeof(h_wantBuy_window), typeof(h_button_start), typeof(h_button_up), typeof(h_button_down), typeof(h_button_menu), typeof(h_button_help), typeof(h_button_fireworks), typeof(h_button_fountain), typeof(h_button_pointerL), typeof(h_button_pointerR), typeof(door), typeof(h_wizard), typeof(h_anim_env), typeof(h_fireworks_window), typeof(h_hints_window), typeof(h_studying), typeof(gameMode_crystals), typeof(lamp_swing), typeof(music_sounds), typeof(surveyTimer) } },
		{ "nextLevel_scene", new[] { typeof(nextlevel) } },
		{ "match3_scene", new[] { typeof(levels), typeof(match3), typeof(darkScreen), typeof(m3_timeLine), typeof(m3_menu), typeof(m3_button_back), typeof(m3_button_question), typeof(m3_button_clock), typeof(m3_button_freeze), typeof(m3_button_lightning), typeof(m3_button_break), typeof(m3_window_Exit), typeof(m3_window_howPlay), typeof(m3_window_statistics), typeof(m3_window_tryAgain), typeof(m3_pointer1), typeof(m3_pointer2), typeof(m3_clockLine), typeof(m3_bonusFlow), typeof(h_studying), typeof(music_sounds_match3) } },
		{ "fountain_scene", new[] { typeof(fountain_crystals), typeof(h_wizard), typeof(music_sounds_fount), typeof(unloadResources) } },
		{ "room_scene", new[] { typeof(achivments), typeof(h_studying), typeof(music_sounds_room), typeof(unloadResources) } },
		{ "survey_scene", new[] { typeof(surveyLink), typeof(mus_surv) } },
	};

	/// <summary>Where the scenes place objects whose place the scripts rely on (x, y, z in their
	/// parent): the fountain button rests at y 300; the options window's slider handles lie one
	/// above the other (their x follows their values).</summary>
	static readonly Dictionary<string, Vector3> layout = new Dictionary<string, Vector3> {
		{ "h_button_fountain", new Vector3 (570, 300, 0) },
		{ "window_options/music", new Vector3 (0, 40, 0) },
		{ "window_options/sounds", new Vector3 (0, -40, 0) },
	};

	/// <summary>Art (textures, GUI pictures, the story's pages) is a blank texture; any other path is
	/// a prefab, and these carry scripts.</summary>
	public static Type[] PrefabScripts (string path)
	{
		if (path.Contains ("textures/") || path.Contains ("gui/") || path.StartsWith ("windows_options/") || path.StartsWith ("story/")) return null;
		if (path.StartsWith ("particles/match3/p_cell") && path.EndsWith ("_broke")) return new[] { typeof(m3_cellBroke) };
		if (path.StartsWith ("house_location/crystal0")) return new[] { typeof(gameMode_crystals_obj) };
		return Type.EmptyTypes;
	}

	/// <summary>The sounds and pictures a script's inspector points at: blank ones, named after the field.</summary>
	static void Blank (Component script)
	{
		foreach (var field in script.GetType ().GetFields ())
			if (field.GetValue (script) == null && field.FieldType == typeof(AudioClip))
				field.SetValue (script, new AudioClip { name = field.Name });
			else if (field.GetValue (script) == null && field.FieldType == typeof(Texture2D))
				field.SetValue (script, new Texture2D (field.Name));
	}

	/// <summary>A gem is a root, its "plane" that falls into place and plays the moves, and the
	/// "plane/gem" picture that takes the clicks.</summary>
	public static IDictionary<string, Type[]> PrefabParts (string path)
	{
		if (!path.StartsWith ("match3/Gem")) return null;
		return new Dictionary<string, Type[]> { { "plane", new[] { typeof(m3_gem_soundMove) } }, { "plane/gem", new[] { path.StartsWith ("match3/GemBomb") ? typeof(match3_gemBomb) : typeof(match3_gem) } } };
	}

	/// <summary>Clip times the scripts count on: a gem's swap move is over before match3 looks for
	/// matches 0.22 s after the swap.</summary>
	public static float ClipTime (string clip)
	{
		return clip.StartsWith ("move_drag") ? 0.2f : Animation.PlayTime;
	}

	/// <summary>Where clips the scripts count on leave their object: the match-3 exit window's
	/// closing clip carries it back above y 500, where m3_window_Exit takes it as closed.</summary>
	public static float? ClipEndY (string clip)
	{
		return clip == "wExit_2" ? 999 : (float?)null;
	}

	/// <summary>Builds a scene: one object for each script, named after it.</summary>
	public static void Build (string name)
	{
		Type[] scripts;
		if (!table.TryGetValue (name, out scripts)) throw new ArgumentException ("no scene " + name);
		foreach (var script in scripts)
			Blank (Engine.Create (script.Name, script).GetComponent (script));
		foreach (var place in layout) {
			var path = place.Key.Split (new[] { '/' }, 2);
			var root = Engine.Find (path[0]);
			if (root != null) (path.Length == 1 ? root.transform : root.transform.Find (path[1])).localPosition = place.Value;
		}
		if (name == "house_loc_scene")
			for (int i = 0; i < shopEntries.Length; i++) {
				var entry = (menu_element)Engine.Create (shopEntries[i], typeof(menu_element)).GetComponent (typeof(menu_element));
				entry.elementTexture = new Texture2D (shopEntries[i]);
				entry.elementTextureActive = new Texture2D (shopEntries[i] + "_active");
				entry.elementTextureLocked = new Texture2D (shopEntries[i] + "_locked");
				entry.curPos = i;
				entry.curBr = i;
				entry.price1 = 100 * (i + 1);
				entry.price2 = 200 * (i + 1);
				entry.price3 = 300 * (i + 1);
				// The entry's layout: the picture at the entry's origin, the three variant buttons
				// to its right, top to bottom, where the entry's hit boxes look for them.
				entry.transform.Find ("move").localPosition = Vector3.zero;
				entry.transform.Find ("move/element").localPosition = Vector3.zero;
				for (int n = 1; n <= 3; n++) entry.transform.Find ("move/small" + n).localPosition = new Vector3 (60, 44 - 22 * n, 0);
			}
	}
}
