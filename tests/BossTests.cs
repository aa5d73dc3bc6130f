/*
 * Exercises the stage-16 boss through the example's host loop by checking its printed trace and
 * the scene state afterwards. A test either replays a whole scripted run with StartTests.Run and
 * matches timestamped lines, or builds the stage with Stage, then applies hits with Program.Hit
 * and advances time with Host.Run or Host.Frame. StartTests.Run deletes all PlayerPrefs first, so
 * the saved values passed to a run are the only ones present. Phase reads a private counter by
 * reflection, and tests treat it as the damage phase.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The stage-16 boss fights, bombs, is hit, dies and hands over to the end flow.</summary>
public class BossTests
{
	/// <summary>A fresh save with these saved values, and the boss stage after its first frame.</summary>
	static Boss16Act Stage (params string[] saved)
	{
		// StartTests.Run clears the save before running Main with the given values, so it has to
		// come first; calling it after the stage is built would wipe what the stage reads.
		StartTests.Run (saved);
		Host.Reset ();
		Boss16Act boss = Program.BossStage ();
		// The boss stage is only returned after this one frame has run, which is why the pause
		// test can expect the Move2 state straight away.
		Host.Frame ();
		return boss;
	}

	/// <summary>
	/// The manager is looked up by object name on each access, so after Stage builds a new stage
	/// this finds the current one.
	/// </summary>
	static StageBossManger Manager {
		get { return GameObject.Find ("SceneManager").GetComponent<StageBossManger> (); }
	}

	/// <summary>
	/// The match is on the exact object name, so spawned copies are counted as "Critical(Clone)" or
	/// "Ray(Clone)".
	/// </summary>
	static int Count (string name)
	{
		return Host.objects.Count (go => go.name == name);
	}

	/// <summary>
	/// The private boom_cnt field is read by reflection; the tests expect 0 before any phase, then
	/// 1 and 2.
	/// </summary>
	static int Phase (Boss16Act boss)
	{
		return (int)typeof (Boss16Act).GetField ("boom_cnt", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (boss);
	}

	[Fact]
	public void Boss_cycles_patterns_one_and_two_and_drops_bombs_without_hits ()
	{
		string output = StartTests.Run ("boss");
		// Takes the state name from each "s: Name, x" line in order and joins them, so the whole
		// sequence can be checked as a single prefix.
		string states = string.Join (" ", Regex.Matches (output, @"s: (\w+), x").Select (m => m.Groups [1].Value));
		Assert.StartsWith ("Move2 Attack Idle Move2 Move Move2 High Down Attack2 Idle Move2 Move Move2 Attack Idle", states);
		Assert.Contains ("0.80 s: bombs dropped 1\n", output);
		Assert.Contains ("12.62 s: bombs dropped 2\n", output);
		// With no hits, no line ever reports hp 4, so the boss keeps the 5.00 it starts with.
		Assert.DoesNotContain ("hp 4", output);
		Assert.DoesNotContain ("SuccessPanel", output);
	}

	[Fact]
	public void Pause_freezes_the_boss ()
	{
		Boss16Act boss = Stage ();
		Manager.pause = true;
		float x = boss.transform.localPosition.x;
		Host.Run (5f);
		Assert.Equal (x, boss.transform.localPosition.x);
		Assert.Equal ("Move2", boss.GetComponent<Animator> ().state);
	}

	[Fact]
	public void Boss_dies_drops_coins_and_the_end_flow_runs_to_success ()
	{
		// Four Sword hits of 1.5 each with point_m_plus_sword=50 give 5.00 → 3.50 → 2.00 → 0.50 →
		// -1.00.
		string output = StartTests.Run ("boss", "Sword", "Sword", "Sword", "Sword", "point_m_plus_sword=50", "coin=10");
		Assert.Contains ("1.00 s: hit by Sword, hp 5.00 -> 3.50\n", output);
		Assert.Contains ("4.00 s: hit by Sword, hp 0.50 -> -1.00\n", output);
		// Phase 1 follows the hit that drops hp to 2.00, and phase 2 with DamageEff follows the
		// drop to 0.50.
		Assert.Contains ("2.16 s: damage phase 1\n3.00 s: hit by Sword, hp 2.00 -> 0.50\n3.16 s: damage phase 2\n3.16 s: DamageEff shown\n", output);
		// The regex accepts a range for x because the death position is only checked loosely;
		// three coins drop and timeScale stays at 0.1 for two seconds.
		Assert.Matches (@"5.30 s: Dead, x -(8\d|9\d|10\d)\.\d, hp -1.00\n5.32 s: coins on the field 3\n5.32 s: timeScale 0.1\n5.32 s: death sound on\n7.32 s: timeScale 1\n", output);
		// 3000 coins are collected on top of the saved 10; only after that do the pause,
		// BlockPanel, the Start block and SuccessPanel follow in that order.
		Assert.Contains ("8.42 s: coins on the field 0\n8.42 s: saved coin 3010\n9.42 s: pause True\n9.42 s: BlockPanel shown\n11.42 s: blocks run: Start\n12.42 s: SuccessPanel shown\n", output);
		Assert.False (GameObject.FindGameObjectWithTag ("Knight").GetComponent<BoxCollider2D> ().enabled);
		Assert.False (GameObject.Find ("UIRoot2/Camera").GetComponent<AudioSource> ().enabled);
		// A hit tagged Coin leaves hp unchanged.
		Assert.Contains ("hit by Coin, hp 5.00 -> 5.00\n", StartTests.Run ("boss", "Coin"));
	}

	[Fact]
	public void Damage_depends_on_the_tag_and_the_knight_points ()
	{
		// Each tag is hit once on the same boss and the hp lost is recorded; the Ray count of 4
		// matches the four tags that do damage.
		Boss16Act boss = Stage ("point_m_plus_sword=50", "point_a_plus_head=100", "point_a_plus_body=20");
		float[] damage = new[] { "Knight", "Fire", "Sword", "Skill", "Coin" }.Select (tag => {
			float before = boss.hp;
			Program.Hit (boss, tag);
			return before - boss.hp;
		}).ToArray ();
		// Damage is rounded to three decimals so float error in the subtraction does not break the
		// comparison.
		Assert.Equal (new[] { 1f, 0.5f, 1.5f, 3.6f, 0f }, damage.Select (d => (float)System.Math.Round (d, 3)));
		Assert.True (Manager.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (0, Count ("Critical(Clone)"));
		Assert.Equal (4, Count ("Ray(Clone)"));
	}

	[Fact]
	public void Criticals_multiply_damage_by_five_to_ten_and_shake_the_camera ()
	{
		// These saved values make every hit critical, which the 20 Critical clones for 20 hits
		// confirm; a hit of 1 multiplied by five to ten loses 5 to 10 hp.
		Boss16Act boss = Stage ("point_c_plus_sword=5000", "cri_plus=100");
		boss.hp = 1000f;
		for (int i = 0; i < 20; i++) {
			float before = boss.hp;
			Program.Hit (boss, "Knight");
			Assert.InRange (before - boss.hp, 5f, 10f);
		}
		Assert.Equal (20, Count ("Critical(Clone)"));
		CameraShake camera = GameObject.Find ("Camera").GetComponent<CameraShake> ();
		// The shake appears in the camera position only after a frame, and after one second both
		// the shake and the offset are back at 0.
		Host.Frame ();
		Assert.NotEqual (0f, camera.transform.localPosition.x);
		Host.Run (1f);
		Assert.Equal (0f, camera.shake);
		Assert.Equal (0f, camera.transform.localPosition.x);

		// With no critical points, 20 Knight hits of 1 each take hp from 5 to -15.
		boss = Stage ("point_c_plus_sword=0", "cri_plus=100");
		for (int i = 0; i < 20; i++) {
			Program.Hit (boss, "Knight");
		}
		Assert.Equal (0, Count ("Critical(Clone)"));
		Assert.Equal (-15f, boss.hp, 3);
	}

	[Fact]
	public void Damage_phases_start_below_hp_over_1_7_and_3_5 ()
	{
		Boss16Act boss = Stage ();
		// The pairs sit on either side of 5/1.7 ≈ 2.94 and 5/3.5 ≈ 1.43; the hp is set before each
		// Fire hit, and 0.4 s then passes before the phase is read.
		float[] hps = { 2.95f, 2.93f, 1.43f, 1.42f };
		int[] phases = hps.Select (hp => {
			boss.hp = hp;
			Program.Hit (boss, "Fire");
			Host.Run (0.4f);
			return Phase (boss);
		}).ToArray ();
		Assert.Equal (new[] { 0, 1, 1, 2 }, phases);
		Assert.True (boss.transform.FindChild ("DamageEff").gameObject.activeSelf);
	}

	[Fact]
	public void Death_drops_coin_count_coins_and_play_flow_waits_for_a_living_knight ()
	{
		Boss16Act boss = Stage ("coin=0");
		boss.coin_count = 3;
		boss.coin_plus = 5;
		// A manager hp of 0 stands for a dead knight, so the end flow holds: coins stay on the
		// field, the knight collider stays on and there is no pause.
		Manager.hp = 0f;
		boss.hp = 0.5f;
		Program.Hit (boss, "Knight");
		Host.Run (3f);
		Assert.Equal ("Dead", boss.GetComponent<Animator> ().state);
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Coin").Length);
		Host.Run (15f);
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Coin").Length);
		Assert.True (GameObject.FindGameObjectWithTag ("Knight").GetComponent<BoxCollider2D> ().enabled);
		Assert.False (Manager.pause);

		// With the knight alive again, a fresh PlayFlow collects the 3 coins worth 5 each, which
		// gives 15 in a save that started at 0.
		Manager.hp = 100f;
		boss.PlayFlow ();
		Host.Run (5f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Coin"));
		Assert.Equal ("15", PlayerPrefs.GetString ("coin"));
		Assert.True (Manager.pause);
		Assert.True (GameObject.Find ("UIRoot2/BlockPanel") != null);
		Assert.Equal (new[] { "Start" }, GameObject.Find ("FlowObj/Flowchart16_end").GetComponent<Fungus.Flowchart> ().executedBlocks);
	}
}
