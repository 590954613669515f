// Stand-in for the Unity engine's object model (Object, GameObject, Transform, the components and
// assets the scripts use), written for this port; not Unity's code. It keeps state only: nothing is
// drawn, played or simulated. World position is the parent's plus the local one (no rotation or
// scale of parents), and Euler angles are kept as given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy (Object obj) { Destroy (obj, 0); }
		public static void Destroy (Object obj, float delay) { Engine.Destroy (obj, delay); }
		public static void DontDestroyOnLoad (Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.Root ().gameObject.persistent = true;
		}
		public static Object Instantiate (Object original) { return Engine.Instantiate (original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate (original, position, rotation); }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return ReferenceEquals (this, o) || (o == null && destroyed); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool persistent;
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent (typeof(Transform));
			Engine.Register (this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public Component AddComponent (Type type)
		{
			Engine.Bind (type.Assembly);
			var c = (Component)Activator.CreateInstance (type);
			c.owner = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		/// <summary>The engine's own parts (renderer, animation, sound, particles, text) are always
		/// there: one is added the first time it is asked for.</summary>
		public Component GetComponent (Type type)
		{
			var c = components.FirstOrDefault (x => type.IsInstanceOfType (x));
			if (c == null && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract)
				c = AddComponent (type);
			return c;
		}

		public IEnumerable<MonoBehaviour> Behaviours { get { return components.OfType<MonoBehaviour> (); } }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 eulerAngles {
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}
		public Quaternion rotation {
			get { var e = eulerAngles; return Quaternion.Euler (e.x, e.y, e.z); }
			set { eulerAngles = value.eulerAngles; }
		}
		public int childCount { get { return children.Count; } }
		internal Transform Root () { return parentTransform == null ? this : parentTransform.Root (); }

		public void Rotate (float x, float y, float z) { Rotate (x, y, z, Space.Self); }
		public void Rotate (float x, float y, float z, Space space) { localEulerAngles = localEulerAngles + new Vector3 (x, y, z); }
		public void Rotate (Vector3 angles, Space space) { Rotate (angles.x, angles.y, angles.z, space); }

		/// <summary>Scenes are not written: a child that is not there is made as a blank placeholder
		/// at a spot of its own, and the same one is found next time.</summary>
		public Transform Find (string path)
		{
			var t = this;
			foreach (var part in path.Split ('/')) {
				var next = t.children.FirstOrDefault (c => c.name == part && !c.destroyed && !c.gameObject.destroyed);
				if (next == null) {
					next = new GameObject (part).transform;
					next.parent = t;
					next.position = Engine.NextSpot ();
				}
				t = next;
			}
			return t;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AnimationClip : Object
	{
		public float length = Animation.PlayTime;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4> ();
		public void SetVector (string property, Vector4 value) { vectors[property] = value; }
		/// <summary>Each copy of an object gets a material of its own.</summary>
		internal Material Copy ()
		{
			var m = new Material { mainTexture = mainTexture, mainTextureOffset = mainTextureOffset };
			foreach (var v in vectors) m.vectors[v.Key] = v.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Keeps which clip was last played: it counts as playing for its clip time (PlayTime
	/// where the host names none).</summary>
	public class Animation : Behaviour
	{
		public const float PlayTime = 0.5f;
		/// <summary>How long a clip plays, by clip name (set by the host).</summary>
		public static Func<string, float> ClipTime = name => PlayTime;
		/// <summary>The local y a clip leaves its object at, by clip name; null: it moves nothing
		/// (set by the host).</summary>
		public static Func<string, float?> ClipEndY = name => null;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing = "";
		float playedAt = float.MinValue, playTime;
		public AnimationClip clip = new AnimationClip ();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue (name, out s)) states[name] = s = new AnimationState ();
				return s;
			}
		}
		public bool isPlaying { get { return Time.time - playedAt < playTime; } }
		public bool Play () { return Play (""); }
		public bool Play (string name)
		{
			playing = name; playedAt = Time.time; playTime = ClipTime (name);
			var y = ClipEndY (name);
			if (y.HasValue) transform.localPosition = new Vector3 (transform.localPosition.x, y.Value, transform.localPosition.z);
			return true;
		}
		public void CrossFade (string name) { Play (name); }
		public void CrossFade (string name, float fadeLength) { Play (name); }
		public bool IsPlaying (string name) { return playing == name && isPlaying; }
		/// <summary>Host side: the clip last played (what the object shows once it has ended).</summary>
		public string lastPlayed { get { return playing; } }
		public void Stop () { playedAt = float.MinValue; }
		public void Stop (string name) { if (playing == name) Stop (); }
	}

	public class GUIStyle { }

	/// <summary>Draws nothing: a text field returns its text with this frame's keys applied (a
	/// Backspace drops the last character, then the typed text is added).</summary>
	public static class GUI
	{
		public static string TextField (Rect position, string text, GUIStyle style)
		{
			if (Input.GetKeyDown (KeyCode.Backspace) && text.Length > 0) text = text.Substring (0, text.Length - 1);
			return text + Input.inputString;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type) { }
	}
}
