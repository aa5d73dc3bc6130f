/*
 * Provides the shared runner and tests the loading routes, a localised label, the fairy pick
 * marker and the item and skill tables. Run clears PlayerPrefs, captures console output and calls
 * Program.Main, so tests in all three files get a fresh save and read the results as text.
 * Parallel runs are turned off for the assembly because Run swaps the process-wide console writer
 * and tests change global state such as Time.timeScale and the current culture.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Loading screen, localised label, fairy pick marker, item and skill tables.</summary>
public class StartTests
{
	/// <summary>Runs the example on a fresh save and returns what it printed.</summary>
	public static string Run (params string[] args)
	{
		PlayerPrefs.DeleteAll ();
		StringWriter output = new StringWriter ();
		// Console.SetOut affects the whole process, and output stays redirected after Run returns.
		Console.SetOut (output);
		Program.Main (args);
		return output.ToString ();
	}

	[Fact]
	public void Loading_picks_the_next_scene_by_every_route ()
	{
		Assert.Contains ("loads level Lobby\n", Run ("loading"));
		// Tutorial values 1 and 2 both lead to Lobby_title_first; tutorial 3 with Ending set leads
		// to Lobby_first, while Ending alone loads Ending.
		Assert.Contains ("Lobby_title_first", Run ("loading", "tutorial=1"));
		Assert.Contains ("Lobby_title_first", Run ("loading", "tutorial=2"));
		Assert.Contains ("Lobby_first", Run ("loading", "tutorial=3", "Ending=1"));
		Assert.Contains ("level Ending", Run ("loading", "Ending=1"));
		// With lobby2_flug set, stage 111 goes to Lobby2_first and stage 112 to plain Lobby2.
		Assert.Contains ("Lobby2_first", Run ("loading", "n_stage_id=111", "c_stage_id=111", "lobby2_flug=1"));
		Assert.Contains ("level Lobby2\n", Run ("loading", "n_stage_id=112", "c_stage_id=112", "lobby2_flug=1"));
	}

	[Fact]
	public void Label_shows_the_saved_language_over_the_system_one_and_falls_back_to_english ()
	{
		SystemLanguage system = Application.systemLanguage;
		try {
			// The system language is replaced and then restored in finally, so later tests see the
			// real one again; French has no entry and shows the English text.
			Application.systemLanguage = SystemLanguage.Japanese;
			Assert.Contains ("START: スタート", Run ("label", "START"));
			Assert.Contains ("START: 시작", Run ("label", "START", "jalsavel_lang=Korean"));
			Assert.Contains ("SHOP: 商店", Run ("label", "SHOP", "jalsavel_lang=ChineseSimplified"));
			Assert.Contains ("START: Start", Run ("label", "START", "jalsavel_lang=French"));
		} finally {
			Application.systemLanguage = system;
		}
	}

	[Fact]
	public void Fairy_pick_hides_after_half_a_second_of_scaled_time ()
	{
		Assert.Equal ("0.00 s: F_Pick shown\n0.48 s: F_Pick shown\n0.50 s: F_Pick hidden\n", Run ("fairy"));

		// At timeScale 0 the half-second timer does not advance, so the marker survives 2 s; the
		// scale has to return to 1 for the hide and for later tests.
		Time.timeScale = 0f;
		GameObject.Find ("Fairy").transform.FindChild ("F_Pick").gameObject.SetActive (true);
		Host.Run (2f);
		Assert.True (GameObject.Find ("Fairy/F_Pick") != null);
		Time.timeScale = 1f;
		Host.Run (0.5f);
		Assert.Null (GameObject.Find ("Fairy/F_Pick"));
	}

	[Fact]
	public void Items_table_finds_an_item_and_says_an_unknown_id_is_not_found ()
	{
		string output = Run ("items", "17", "999");
		Assert.Contains ("id=17, name=Cloth Armor, defense=1, attack=0, magic=0, lucky=0, critical=0, coin=0, type=body", output);
		Assert.Contains ("999: not found", output);
	}

	[Fact]
	public void Skills_table_finds_a_skill_and_says_an_unknown_id_is_not_found ()
	{
		string output = Run ("skills", "2", "9");
		Assert.Contains ("id=2, attack=20, main=m, coin=1000, skill_id=2, fire_position=0.8, stage_type=1", output);
		Assert.Contains ("9: not found", output);

		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// fire_position is printed with the current culture, so de-DE shows 0,8; the culture is
		// restored in finally.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo ("de-DE");
		try {
			Assert.Contains ("fire_position=0,8,", Run ("skills", "2"));
		} finally {
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void Tables_skip_the_header_and_throw_on_a_duplicate_id_or_a_short_row ()
	{
		ItemsDataList items = new ItemsDataList ("Data/items");
		items.Load ();
		ItemsData item;
		Assert.True (items.GetItemsData (1, out item));
		// Loading again into the same list repeats every id, and the duplicate makes Load throw
		// ArgumentException.
		Assert.Throws<ArgumentException> (() => items.Load ());
		// A row with only three fields is too short for Parse, which throws
		// IndexOutOfRangeException.
		Assert.Throws<IndexOutOfRangeException> (() => new ItemsDataList ("Data/items").Parse (new[] { "4", "Cap", "1" }));

		SkillsDataList skills = new SkillsDataList ("Data/skills");
		skills.Load ();
		Assert.Throws<ArgumentException> (() => skills.Load ());
		Assert.Throws<IndexOutOfRangeException> (() => skills.Parse (new[] { "4", "10" }));
	}
}
