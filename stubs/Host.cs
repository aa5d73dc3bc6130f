// Stand-in for the part of the Unity engine that runs a scene: frames of 0.02 s of real time,
// each calling Start once, FixedUpdate per 0.02 s of scaled time, Update, then the coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public const float Step = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<Component> started = new HashSet<Component> ();
		static double clock, fixedTime;
		static int frame;

		class Routine
		{
			public Component owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		/// <summary>Clears the scene, the clock and the registered prefabs; saved values stay.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			routines.Clear ();
			started.Clear ();
			Resources.prefabs.Clear ();
			clock = fixedTime = 0;
			Time.timeScale = 1f;
			Time.realtimeSinceStartup = 0f;
			Application.loadedLevel = null;
		}

		static bool Alive (Component c)
		{
			return objects.Contains (c.gameObject) && c.gameObject.activeInHierarchy && c.gameObject.components.Contains (c);
		}

		/// <summary>Calls the method on each enabled behaviour of the active objects that when accepts.</summary>
		static void Call (string method, System.Func<Behaviour, bool> when = null)
		{
			foreach (Behaviour b in objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<Behaviour> ().ToList ()) {
				if (b.enabled && Alive (b) && (when == null || when (b))) {
					b.Send (method, null);
				}
			}
		}

		internal static void StartCoroutine (Component owner, IEnumerator body)
		{
			Advance (new Routine { owner = owner, body = body });
		}

		static void Advance (Routine r)
		{
			if (!r.body.MoveNext ()) {
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = clock + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			routines.Add (r);
		}

		public static void Frame ()
		{
			frame++;
			Call ("Start", started.Add);
			fixedTime += Step * Time.timeScale;
			while (fixedTime >= Step - 1e-6) {
				fixedTime -= Step;
				Time.deltaTime = Step;
				Call ("FixedUpdate");
			}
			Time.deltaTime = Step * Time.timeScale;
			clock += Time.deltaTime;
			Time.realtimeSinceStartup += Step;
			Call ("Update");
			foreach (Routine r in routines.ToList ()) {
				if (!Alive (r.owner)) {
					routines.Remove (r);
				} else if (r.frame < frame && clock + 1e-6 >= r.until) {
					routines.Remove (r);
					Advance (r);
				}
			}
		}

		/// <summary>Runs frames for that many seconds of real time.</summary>
		public static void Run (float seconds)
		{
			for (int i = 0; i < Mathf.CeilToInt (seconds / Step - 1e-3f); i++) {
				Frame ();
			}
		}
	}
}
