/*
 * Entry point that turns command-line words into one test scene. Arguments of the form key=value
 * go into PlayerPrefs first, and the host is reset. The first other word then picks a scene, which
 * is built, run for a few frames and printed, and the saved values are written back at the end.
 * Make is the shared object builder the scene methods use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Console host: builds the scene named by the first argument, runs it on the engine stand-in
/// and prints what happened. Arguments key=value set saved values first; they are saved at the end.
/// </summary>
public static partial class Program
{
	public static void Main (string[] args)
	{
		List<string> words = new List<string> ();
		foreach (string arg in args) {
			// Splits on the first '=' only, so a=b=c saves "b=c" under a.
			string[] pair = arg.Split (new[] { '=' }, 2);
			if (pair.Length == 2) {
				PlayerPrefs.SetString (pair [0], pair [1]);
			} else {
				words.Add (arg);
			}
		}
		Host.Reset ();
		// With no words the scene name is empty and falls through to the usage text.
		switch (words.Count == 0 ? "" : words [0]) {
		case "loading":
			Make ("Loading").AddComponent<LoadingAct_Lobby> ();
			Host.Frame ();
			Console.WriteLine ("loads level " + Application.loadedLevel);
			break;
		case "label":
			GameObject label = Make ("Label");
			label.AddComponent<UILabel> ().text = words [1];
			label.AddComponent<Jalsavel_localization> ();
			Host.Frame ();
			Console.WriteLine (words [1] + ": " + label.GetComponent<UILabel> ().text);
			break;
		case "fairy":
			Make ("F_Pick", Make ("Fairy"), false).AddComponent<f_pick_act> ();
			GameObject.Find ("Fairy").transform.FindChild ("F_Pick").gameObject.SetActive (true);
			Fairy ();
			// F_Pick is printed at 0.00, 0.48 and 0.50 s: 24 frames, then one more.
			Host.Run (0.48f);
			Fairy ();
			Host.Run (0.02f);
			Fairy ();
			break;
		case "items":
			ItemsDataList items = new ItemsDataList ("Data/items");
			items.Load ();
			foreach (string id in words.Skip (1)) {
				ItemsData item;
				Row (id, items.GetItemsData (int.Parse (id), out item), item);
			}
			break;
		case "skills":
			SkillsDataList skills = new SkillsDataList ("Data/skills");
			skills.Load ();
			foreach (string id in words.Skip (1)) {
				SkillsData skill;
				Row (id, skills.GetSkillsData (int.Parse (id), out skill), skill);
			}
			break;
		case "shop":
			Shop (words [1], words [2]);
			break;
		case "boss":
			Boss (words.Skip (1).ToList ());
			break;
		default:
			Console.WriteLine ("usage: SCENE [ARGS] [key=value ...]; scenes: loading, label KEY, fairy, items ID..., skills ID..., shop gold|buy|equip CODE, boss [TAG...]");
			// Returning here skips PlayerPrefs.Save, so key=value arguments given with an unknown
			// scene are not kept.
			return;
		}
		PlayerPrefs.Save ();
	}

	/// <summary>A new object, under parent when one is given.</summary>
	public static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent == null ? null : parent.transform;
		// activeSelf is set directly; the object has no components yet, so no OnEnable is missed.
		go.activeSelf = active;
		return go;
	}

	static void Fairy ()
	{
		bool shown = GameObject.Find ("Fairy").transform.FindChild ("F_Pick").gameObject.activeSelf;
		Console.WriteLine ("{0:0.00} s: F_Pick {1}", Time.realtimeSinceStartup, shown ? "shown" : "hidden");
	}

	static void Row (string id, bool found, object row)
	{
		Console.WriteLine (!found ? id + ": not found"
			: string.Join (", ", row.GetType ().GetProperties ().Select (p => p.Name + "=" + p.GetValue (row))));
	}
}
