// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, with a
// scene of GameObjects, components, transforms, coroutines on a simulated clock, PlayerPrefs kept
// in a file, Resources, Animator and AudioSource. Host (Host.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, which copies the whole hierarchy, this copies only the source's
		/// non-Transform components as member-wise copies, with no children or active state, and
		/// sends no Awake or OnEnable.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component clone = c.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			return copy;
		}

		/// <summary>
		/// Removal here is immediate and calls no OnDestroy; Unity destroys at the end of the
		/// frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is Component c) {
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToList ()) {
				Destroy (child.gameObject);
			}
			go.transform.parent = null;
			Host.objects.Remove (go);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only OnEnable is sent here; Unity also calls Awake first.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeInHierarchy) {
				component.Send ("OnEnable", null);
			}
			return component;
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Deactivating sends nothing here, while Unity calls OnDisable.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				Enable (this);
			}
		}

		static void Enable (GameObject go)
		{
			foreach (Component c in go.components.ToList ()) {
				c.Send ("OnEnable", null);
			}
			foreach (Transform child in go.transform.children.Where (t => t.gameObject.activeSelf).ToList ()) {
				Enable (child.gameObject);
			}
		}

		/// <summary>
		/// A method that no component has is ignored silently here; Unity's default options log an
		/// error for a message with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToList ()) {
				c.Send (methodName, value);
			}
		}

		/// <summary>An active object by name, or by a path such as "UIRoot2/Camera".</summary>
		public static GameObject Find (string name)
		{
			string[] path = name.Split (new[] { '/' }, 2);
			foreach (GameObject go in Host.objects.ToList ()) {
				if (go.name != path [0] || !go.activeInHierarchy) {
					continue;
				}
				Transform found = path.Length == 1 ? go.transform : go.transform.Find (path [1]);
				if (found != null && found.gameObject.activeInHierarchy) {
					return found.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.objects.Where (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return GetComponent<T> () ?? transform.children.Select (t => t.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		internal Component Clone ()
		{
			return (Component)MemberwiseClone ();
		}

		/// <summary>Calls the named method if this component has one; an IEnumerator it returns runs as a coroutine.</summary>
		internal void Send (string methodName, object value)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return;
			}
			object result = method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine) {
				Host.StartCoroutine (this, routine);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (string methodName)
		{
			Send (methodName, null);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (_parent != null) {
					_parent.children.Remove (this);
				}
				_parent = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
			}
		}

		Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale (_parent.lossyScale, localPosition); }
			set {
				if (_parent == null) {
					localPosition = value;
				} else {
					Vector3 scale = _parent.lossyScale, offset = value - _parent.position;
					localPosition = new Vector3 (offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		/// <summary>
		/// Always (1, 0, 0) here; Unity rotates it by the transform's rotation.
		/// </summary>
		public Vector3 right { get { return Vector3.right; } }

		public void Translate (Vector3 translation)
		{
			position = position + translation;
		}

		/// <summary>A child by path such as "ConfirmPanel/Box/Label", inactive children included.</summary>
		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.gameObject.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		/// <summary>
		/// Advanced only by Host.Frame, 0.02 per frame, while Unity reads the real clock.
		/// </summary>
		public static float realtimeSinceStartup;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Mathf
	{
		public static int CeilToInt (float f)
		{
			return (int)Math.Ceiling (f);
		}
	}

	public static class Debug
	{
		public static void LogWarning (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	/// <summary>Saved values, all held as text; Save writes them to PlayerPrefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		/// <summary>
		/// Unlike Unity, which keeps each key's type, every value is text here, so GetInt parses
		/// whatever SetString stored.
		/// </summary>
		static Dictionary<string, string> values = File.Exists (FileName)
			? File.ReadAllLines (FileName).Select (l => l.Split (new[] { '=' }, 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static string GetString (string key, string defaultValue = "")
		{
			string value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse (GetString (key, null), out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) { values [key] = value; }
		public static void SetInt (string key, int value) { values [key] = value.ToString (); }
		public static void DeleteAll () { values.Clear (); }

		public static void Save ()
		{
			File.WriteAllLines (FileName, values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Text files under Resources/ next to the program, and prefabs the host registers.</summary>
	public static class Resources
	{
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static Object Load (string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue (path, out prefab)) {
				return prefab;
			}
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText (file) };
		}

		/// <summary>
		/// Does nothing here; Unity unloads unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets ()
		{
		}
	}

	public enum SystemLanguage { Chinese, ChineseSimplified, English, French, Japanese, Korean, Unknown }

	public static class Application
	{
		/// <summary>The level LoadLevel was last asked for: scenes themselves are not part of this stand-in.</summary>
		public static string loadedLevel;

		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean
			: CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese
			: CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.ChineseSimplified
			: SystemLanguage.English;

		/// <summary>
		/// Only records the name, while Unity's loadedLevel is the loaded scene's int index.
		/// </summary>
		public static void LoadLevel (string name)
		{
			loadedLevel = name;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	/// <summary>Plays no sound: Play marks it playing.</summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		/// <summary>
		/// Exact match only, whereas Unity also accepts a layer-qualified name.
		/// </summary>
		public bool IsName (string name)
		{
			return state == name;
		}
	}

	/// <summary>
	/// A trigger enters the state it maps to (its own name if unmapped); a state's clip events are
	/// sent to the object once the state has run for their time.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public Dictionary<string, string> triggers = new Dictionary<string, string> ();
		public Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>> ();
		public Action<string> entered;
		public string state = "Idle";
		float stateTime;
		int entries;

		public void SetTrigger (string name)
		{
			string target;
			state = triggers.TryGetValue (name, out target) ? target : name;
			stateTime = 0f;
			entries++;
			if (entered != null) {
				entered (state);
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}

		void Update ()
		{
			string current = state;
			int entry = entries;
			float before = stateTime;
			stateTime += Time.deltaTime * speed;
			List<KeyValuePair<float, string>> clip;
			if (!events.TryGetValue (current, out clip)) {
				return;
			}
			foreach (KeyValuePair<float, string> e in clip) {
				if (e.Key > before && e.Key <= stateTime && entry == entries) {
					gameObject.SendMessage (e.Value);
				}
			}
		}
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Stand-in for the ad service ItemboxAct imports; nothing here calls it.</summary>
	public static class Advertisement
	{
	}
}
