/*
 * Runs the stage-16 boss fight in the console. BossStage builds the objects and prefabs the boss
 * script looks up. Boss then steps the host, lands one scripted hit per second through Hit, and
 * prints each animator state entry and each change in a list of watched facts. BossStage must
 * finish before the first frame, since that is when each component's Start runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// The stage-16 boss fight. Each tag is one hit a second by an object of that tag; the run ends
	/// when the success panel opens or after 60 s.
	/// </summary>
	static void Boss (IList<string> tags)
	{
		Boss16Act boss = BossStage ();
		StageBossManger manager = GameObject.Find ("SceneManager").GetComponent<StageBossManger> ();
		Fungus.Flowchart flowchart = GameObject.Find ("FlowObj/Flowchart16_end").GetComponent<Fungus.Flowchart> ();
		Transform ui = GameObject.Find ("UIRoot2").transform;
		// boom_cnt is private to Boss16Act, so it is read by reflection at every poll.
		FieldInfo phase = typeof (Boss16Act).GetField ("boom_cnt", BindingFlags.Instance | BindingFlags.NonPublic);
		// The stub Animator calls this on each SetTrigger, printing the state entered with the
		// boss's x and hp.
		boss.GetComponent<Animator> ().entered = state => Console.WriteLine ("{0:0.00} s: {1}, x {2:0.0}, hp {3:0.00}",
			Time.realtimeSinceStartup, state, boss.transform.localPosition.x, boss.hp);
		// Each fact is rendered as a string and compared by value, so only changes print; entry 9
		// is the flowchart's block list, checked in the loop below.
		Func<object>[] watched = {
			() => "damage phase " + phase.GetValue (boss),
			() => "DamageEff " + Shown (boss.transform.FindChild ("DamageEff").gameObject),
			() => "bombs dropped " + Host.objects.Count (go => go.name == "Bumb(Clone)"),
			() => "coins on the field " + GameObject.FindGameObjectsWithTag ("Coin").Length,
			() => "saved coin " + PlayerPrefs.GetString ("coin", "0"),
			() => "timeScale " + Time.timeScale,
			() => "death sound " + (boss.GetComponent<AudioSource> ().enabled ? "on" : "off"),
			() => "pause " + manager.pause,
			() => "BlockPanel " + Shown (ui.FindChild ("BlockPanel").gameObject),
			() => "blocks run: " + string.Join (" ", flowchart.executedBlocks),
			() => "SuccessPanel " + Shown (ui.FindChild ("SuccessPanel").gameObject),
		};
		object[] seen = watched.Select (w => w ()).ToArray ();
		int hits = 0;
		while (Time.realtimeSinceStartup < 60f && !ui.FindChild ("SuccessPanel").gameObject.activeSelf) {
			Host.Frame ();
			// Hit k, counting from 0, lands on the first frame at k + 1 s or later; the 1e-3
			// absorbs rounding in the summed 0.02 s steps.
			if (hits < tags.Count && Time.realtimeSinceStartup >= hits + 1 - 1e-3f) {
				Hit (boss, tags [hits++]);
			}
			for (int i = 0; i < watched.Length; i++) {
				object now = watched [i] ();
				if (!now.Equals (seen [i])) {
					seen [i] = now;
					Console.WriteLine ("{0:0.00} s: {1}", Time.realtimeSinceStartup, now);
					if (i == 9) {
						// The flowchart's last command hands back to the boss.
						boss.gameObject.SendMessage ("GameSuccess");
					}
				}
			}
		}
	}

	/// <summary>One hit on the boss by an object of that tag; prints hp before and after.</summary>
	public static void Hit (Boss16Act boss, string tag)
	{
		GameObject hitter = Make ("Hit");
		hitter.tag = tag;
		float before = boss.hp;
		int criticals = Host.objects.Count (go => go.name == "Critical(Clone)");
		// The collider belongs to the hitter, so the boss's handler reads the given tag through
		// it.
		boss.gameObject.SendMessage ("OnTriggerEnter2D", hitter.AddComponent<BoxCollider2D> ());
		// A critical shows as a new Critical(Clone), the name Instantiate gives a copy of the
		// prefab named Critical.
		bool critical = Host.objects.Count (go => go.name == "Critical(Clone)") > criticals;
		Console.WriteLine ("{0:0.00} s: hit by {1}, hp {2:0.00} -> {3:0.00}{4}", Time.realtimeSinceStartup, tag, before, boss.hp, critical ? ", critical" : "");
		UnityEngine.Object.Destroy (hitter);
	}

	/// <summary>Builds the stage objects and prefabs the boss looks up.</summary>
	public static Boss16Act BossStage ()
	{
		Make ("SceneManager").AddComponent<StageBossManger> ().gameObject.AddComponent<AudioSource> ();
		Make ("Camera").AddComponent<CameraShake> ();
		GameObject ui = Make ("UIRoot2");
		Make ("Camera", ui).AddComponent<AudioSource> ();
		Make ("BlockPanel", ui, false);
		Make ("SuccessPanel", ui, false);
		GameObject panel = Make ("CharacterPanel");
		// At 1/320 scale the boss's local x of 120 is 0.375 in world space and the knight's -200
		// is -0.625.
		panel.transform.localScale = new Vector3 (0.003125f, 0.003125f, 0.003125f);
		GameObject knight = Make ("Knight", panel);
		knight.tag = "Knight";
		knight.AddComponent<BoxCollider2D> ();
		knight.transform.localPosition = new Vector3 (-200f, 0f);
		GameObject bossObject = Make ("Boss16", panel);
		bossObject.transform.localPosition = new Vector3 (120f, 0f);
		Boss16Act boss = bossObject.AddComponent<Boss16Act> ();
		boss.coin_count = 3;
		boss.coin_plus = 1000;
		Animator animator = bossObject.AddComponent<Animator> ();
		animator.triggers ["Back"] = "Move2";
		animator.triggers ["Front"] = "Move";
		// In state Attack, Bumb_act is sent after 0.5 s and Change_attack_flug after 1 s, unless a
		// trigger changes state first.
		animator.events ["Attack"] = Clip (0.5f, "Bumb_act", 1f, "Change_attack_flug");
		animator.events ["High"] = Clip (0.5f, "Attack_flug_change_4");
		animator.events ["Down"] = Clip (0.5f, "Attack2_end");
		animator.events ["Attack2"] = Clip (0.3f, "Bumb_act2");
		animator.events ["Dead"] = Clip (1f, "PlayFlow");
		bossObject.AddComponent<AudioSource> ().enabled = false;
		Make ("DamageEff", bossObject, false);
		boss.boom_point = Make ("boom_point", bossObject);
		boss.boom_point2 = Make ("boom_point2", bossObject);
		boss.bumb = Prefab ("Bumb");
		boss.bumbFog = Prefab ("BumbFog");
		Make ("Flowchart16_end", Make ("FlowObj")).AddComponent<Fungus.Flowchart> ();
		Prefab ("Prefabs/Critical");
		Prefab ("Prefabs/Ray");
		GameObject coin = Prefab ("Prefabs/Coin");
		coin.tag = "Coin";
		coin.AddComponent<CoinAct> ();
		return boss;
	}

	/// <summary>
	/// Reads its arguments as time, method pairs; each time must be a float such as 1f, since
	/// unboxing an int as float throws.
	/// </summary>
	static List<KeyValuePair<float, string>> Clip (params object[] events)
	{
		List<KeyValuePair<float, string>> clip = new List<KeyValuePair<float, string>> ();
		for (int i = 0; i < events.Length; i += 2) {
			clip.Add (new KeyValuePair<float, string> ((float)events [i], (string)events [i + 1]));
		}
		return clip;
	}

	/// <summary>A blank prefab, out of the scene, that Resources.Load finds at path.</summary>
	static GameObject Prefab (string path)
	{
		GameObject prefab = new GameObject (path.Split ('/').Last ());
		// Destroying takes it out of Host.objects, so no Find or tag search sees it, which keeps
		// the Coin prefab out of the coin count; Resources.prefabs still holds it.
		UnityEngine.Object.Destroy (prefab);
		Resources.prefabs [path] = prefab;
		return prefab;
	}
}
