// Stand-in for the Unity engine's player loop and services (frames, messages, coroutines, scene
// loads, input, time, screen, resources, preferences), written for this port; not Unity's code.
// The host program builds each scene's objects through Engine.SceneBuilder and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds the named scene's objects (set by the host).</summary>
		public static Action<string> SceneBuilder = name => { };
		/// <summary>Where the engine's own lines go (scene loads, URLs, files, script errors).</summary>
		public static Action<string> Print = Console.WriteLine;
		/// <summary>How far from the pointer an object may be to count as under it.</summary>
		public const float PointerReach = 250;

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		static int spots;
		static GameObject hover, pressed;
		static readonly HashSet<string> printed = new HashSet<string> ();

		public static IEnumerable<GameObject> Objects { get { return objects.Where (o => !o.destroyed); } }
		internal static void Register (GameObject go) { objects.Add (go); }

		static readonly HashSet<Assembly> bound = new HashSet<Assembly> ();
		/// <summary>Device stand-ins: a script's DllImport of "winmm.dll" finds the small native
		/// library built from stubs/winmm beside this program.</summary>
		internal static void Bind (Assembly scripts)
		{
			if (scripts == typeof(Engine).Assembly || !bound.Add (scripts)) return;
			NativeLibrary.SetDllImportResolver (scripts, (name, asm, searchPath) =>
				name == "winmm.dll" ? NativeLibrary.Load (Path.Combine (AppContext.BaseDirectory, "libwinmm.so")) : IntPtr.Zero);
		}

		/// <summary>Each blank placeholder stands at its own x,y spot, far from the others.</summary>
		public static Vector3 NextSpot ()
		{
			spots++;
			return new Vector3 (2000 + 1000 * (spots % 40), 2000 + 1000 * (spots / 40), 0);
		}

		/// <summary>The live object at a path such as "window_all/OK": its name, then its parents'
		/// names upwards; the newest such object.</summary>
		public static GameObject Find (string path)
		{
			var parts = path.Split ('/');
			return Objects.LastOrDefault (o => {
				var t = o.transform;
				for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != parts[i]) return false;
				return true;
			});
		}

		/// <summary>Makes a scene object carrying the given scripts, as the scene file would.</summary>
		public static GameObject Create (string name, params Type[] scripts)
		{
			var go = new GameObject (name);
			go.transform.position = NextSpot ();
			foreach (var t in scripts) go.AddComponent (t);
			return go;
		}

		/// <summary>Loads a scene now: what is not kept across loads goes, then the builder runs.</summary>
		public static void LoadLevel (string name)
		{
			foreach (var o in Objects.ToList ())
				if (!o.transform.Root ().gameObject.persistent) DestroyNow (o);
			coroutines.RemoveAll (c => c.owner.destroyed);
			hover = pressed = null;
			Application.loadedLevelName = name;
			Time.levelStart = Time.time;
			Print ("scene: " + name);
			SceneBuilder (name);
			Awaken ();
		}

		internal static void RequestLoad (string name, AsyncOperation op)
		{
			pendingLevel = name;
			pendingOperation = op;
		}

		static void Awaken ()
		{
			foreach (var b in Objects.SelectMany (o => o.Behaviours).ToList ())
				if (!b.awoken) {
					b.awoken = true;
					Send (b, "Awake");
				}
		}

		/// <summary>One frame: Start where due, pointer messages, Update, coroutines, OnGUI, then
		/// delayed destroys and a requested scene load.</summary>
		public static void Frame ()
		{
			Time.time += Time.deltaTime;
			Awaken ();
			foreach (var b in Live ().ToList ())
				if (!b.started && !b.destroyed) {
					b.started = true;
					Send (b, "Main");
					Send (b, "Start");
				}
			Pointer ();
			foreach (var b in Live ().ToList ()) if (b.started && !b.destroyed) Send (b, "Update");
			foreach (var c in coroutines.ToList ()) Step (c);
			coroutines.RemoveAll (c => c.done);
			foreach (var b in Live ().ToList ()) if (b.started && !b.destroyed) Send (b, "OnGUI");
			foreach (var d in doomed.ToList ())
				if (d.Value <= Time.time) { doomed.Remove (d); DestroyNow (d.Key); }
			Input.Clear ();
			if (pendingLevel != null) {
				var level = pendingLevel;
				var op = pendingOperation;
				pendingLevel = null;
				LoadLevel (level);
				if (op != null) op.isDone = true;
			}
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			return Objects.SelectMany (o => o.Behaviours).Where (b => b.enabled);
		}

		/// <summary>Calls a message on every script of a live object, as Unity's SendMessage to all.</summary>
		public static void Broadcast (string message)
		{
			foreach (var b in Objects.SelectMany (o => o.Behaviours).ToList ()) Send (b, message);
		}

		/// <summary>Calls a script's message by name, if it has one; a coroutine message is started.
		/// An exception is printed and the frame goes on.</summary>
		public static void Send (MonoBehaviour b, string message)
		{
			var m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try {
				var result = m.Invoke (b, null);
				if (result is IEnumerator) StartCoroutine (b, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				Fail (b, message, e.InnerException);
			}
		}

		static void Fail (MonoBehaviour b, string message, Exception e)
		{
			var line = "error in " + b.GetType ().Name + "." + message + ": " + e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n').FirstOrDefault ()?.Trim ();
			// An error that repeats every frame is printed once.
			if (printed.Add (line)) Print (line);
		}

		static readonly string[] mouseMessages = { "OnMouseEnter", "OnMouseOver", "OnMouseExit", "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" };

		static bool HasMouse (GameObject o)
		{
			return o.Behaviours.Any (b => mouseMessages.Any (m => b.GetType ().GetMethod (m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null));
		}

		static void SendAll (GameObject o, string message)
		{
			if (o == null || o.destroyed) return;
			foreach (var b in o.Behaviours.ToList ()) if (b.enabled && b.started) Send (b, message);
		}

		/// <summary>The object under the pointer at world x,y: the nearest live one with pointer
		/// messages.</summary>
		public static GameObject At (float x, float y)
		{
			GameObject best = null;
			float bestDistance = PointerReach;
			foreach (var o in Objects.Where (HasMouse).ToList ()) {
				var q = o.transform.position;
				var d = (float)Math.Sqrt ((q.x - x) * (q.x - x) + (q.y - y) * (q.y - y));
				if (d <= bestDistance) { best = o; bestDistance = d; }
			}
			return best;
		}

		static void Pointer ()
		{
			var p = Camera.main.ScreenPointToRay (Input.mousePosition).origin;
			var best = At (p.x, p.y);
			if (best != hover) {
				SendAll (hover, "OnMouseExit");
				hover = best;
				SendAll (hover, "OnMouseEnter");
			}
			SendAll (hover, "OnMouseOver");
			if (Input.GetMouseButtonDown (0)) {
				pressed = hover;
				SendAll (hover, "OnMouseDown");
			}
			if (Input.GetMouseButtonUp (0) && pressed != null) {
				var was = pressed;
				pressed = null;
				SendAll (was, "OnMouseUp");
				if (was == hover) SendAll (was, "OnMouseUpAsButton");
			}
		}

		public static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed) { c.done = true; return; }
			if (c.waitUntil > Time.time) return;
			var w = c.routine.Current;
			if (c.started && w is AsyncOperation && !((AsyncOperation)w).isDone) return;
			if (c.started && w is Coroutine && !((Coroutine)w).done) return;
			c.started = true;
			try {
				if (!c.routine.MoveNext ()) { c.done = true; return; }
			} catch (Exception e) {
				c.done = true;
				Fail (c.owner, "coroutine", e);
				return;
			}
			var s = c.routine.Current as WaitForSeconds;
			if (s != null) c.waitUntil = Time.time + s.seconds;
		}

		internal static void Destroy (Object obj, float delay)
		{
			if ((object)obj == null) return;
			if (delay > 0) doomed.Add (new KeyValuePair<Object, float> (obj, Time.time + delay));
			else DestroyNow (obj);
		}

		static void DestroyNow (Object obj)
		{
			var go = obj as GameObject;
			if (go != null) {
				foreach (var child in go.transform.children.ToList ()) DestroyNow (child.gameObject);
				foreach (var c in go.components) c.destroyed = true;
			}
			obj.destroyed = true;
		}

		internal static Object Instantiate (Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original as GameObject ?? (original as Component)?.gameObject;
			if ((object)source == null) return original;
			var copy = Clone (source, null);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Awaken ();
			return original is Component ? copy.GetComponent (original.GetType ()) : copy;
		}

		static GameObject Clone (GameObject source, Transform parent)
		{
			var copy = new GameObject (source.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where (c => !(c is Transform))) {
				var n = copy.AddComponent (c.GetType ());
				foreach (var f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(MonoBehaviour))
						f.SetValue (n, f.FieldType == typeof(Material) ? ((Material)f.GetValue (c)).Copy () : f.GetValue (c));
			}
			foreach (var child in source.transform.children) Clone (child.gameObject, copy.transform);
			return copy;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool started, done;
		internal float waitUntil;
	}

	public static class Time
	{
		/// <summary>The fixed length of one frame.</summary>
		public static float deltaTime = 0.02f;
		public static float time { get; internal set; }
		internal static float levelStart;
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Input
	{
		static readonly HashSet<int> down = new HashSet<int> (), up = new HashSet<int> ();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;
		/// <summary>Text typed this frame, for text fields.</summary>
		public static string inputString = "";

		public static bool GetMouseButtonDown (int button) { return down.Contains (button); }
		public static bool GetMouseButtonUp (int button) { return up.Contains (button); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		/// <summary>Host side: what the user does in the coming frame.</summary>
		public static void PressButton (int button) { down.Add (button); }
		public static void ReleaseButton (int button) { up.Add (button); }
		public static void PressKey (KeyCode key) { keys.Add (key); }
		/// <summary>Points at a world x,y (the camera maps the screen 1:1, centre at 0,0).</summary>
		public static void PointAt (float x, float y) { mousePosition = new Vector3 (x + Screen.width / 2f, y + Screen.height / 2f, 0); }
		internal static void Clear () { down.Clear (); up.Clear (); keys.Clear (); inputString = ""; }
	}

	public class Camera
	{
		static readonly Camera theCamera = new Camera ();
		public static Camera main { get { return theCamera; } }
		public float orthographicSize = 270;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Ray ScreenPointToRay (Vector3 p)
		{
			return new Ray (new Vector3 (p.x - Screen.width / 2f, p.y - Screen.height / 2f, -1000), Vector3.forward);
		}
	}

	public static class Screen
	{
		public static int width = 960, height = 540;
		public static bool fullScreen, showCursor = true;
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1920, height = 1080, refreshRate = 60 } }; } }
		public static void SetResolution (int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Cursor
	{
		public static Texture2D texture;
		public static void SetCursor (Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
	}

	public static class Application
	{
		static string dataPath;
		internal static bool quitRequested;
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isQuitting { get { return quitRequested; } }

		/// <summary>Where saves go: as Unity's on Linux, a folder in the user's home that stays the
		/// same from run to run; tests set another.</summary>
		public static string persistentDataPath {
			get {
				if (dataPath == null) dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");
				Directory.CreateDirectory (dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static void LoadLevel (string name) { Engine.RequestLoad (name, null); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			var op = new AsyncOperation ();
			Engine.RequestLoad (name, op);
			return op;
		}
		public static void OpenURL (string url) { Engine.Print ("open url: " + url); }
		/// <summary>Sends OnApplicationQuit to every script; the host then ends the run.</summary>
		public static void Quit ()
		{
			if (quitRequested) return;
			quitRequested = true;
			Engine.Broadcast ("OnApplicationQuit");
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		/// <summary>For a prefab path, the scripts the prefab carries; null where the path is art
		/// (set by the host).</summary>
		public static Func<string, Type[]> PrefabScripts = path => null;
		/// <summary>For a prefab path, the parts below its root that carry scripts of their own:
		/// child path (e.g. "plane/gem") and scripts; null where there are none (set by the host).</summary>
		public static Func<string, IDictionary<string, Type[]>> PrefabParts = path => null;

		/// <summary>Art is not here: a blank texture named after the path's last part, or for a
		/// prefab a template object that Instantiate clones, showing a blank texture of its name;
		/// the same object for the same path.</summary>
		public static Object Load (string path)
		{
			Object o;
			if (loaded.TryGetValue (path, out o)) return o;
			var name = path.Substring (path.LastIndexOf ('/') + 1);
			var scripts = PrefabScripts (path);
			if (scripts != null) {
				var go = new GameObject (name);
				go.persistent = true;
				go.destroyed = true; // a template lives outside the scene
				foreach (var t in scripts) go.AddComponent (t);
				go.renderer.material.mainTexture = new Texture2D (name);
				foreach (var part in PrefabParts (path) ?? new Dictionary<string, Type[]> ()) {
					var child = go.transform.Find (part.Key);
					foreach (var t in part.Value) child.gameObject.AddComponent (t);
				}
				Template (go.transform);
				o = go;
			} else {
				o = new Texture2D (name);
			}
			return loaded[path] = o;
		}
		/// <summary>A template's parts live outside the scene too, at the root's spot.</summary>
		static void Template (Transform t)
		{
			foreach (var child in t.children) {
				child.localPosition = Vector3.zero;
				child.gameObject.destroyed = true;
				Template (child);
			}
		}
		public static void UnloadUnusedAssets () { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static void SetInt (string key, int value) { values[key] = value; }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int fallback) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : fallback; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteKey (string key) { values.Remove (key); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print ("log: " + message); }
	}

	public class Event
	{
		public static Event current = new Event ();
		public bool isMouse;
		public Vector2 delta;
	}
}
