/*
 * Checks the shop screen through the example's printed trace and the saved PlayerPrefs. Each run
 * starts from a cleared save through StartTests.Run; the leading args pick the action (gold pack,
 * buy or equip) and the item, and any "key=value" args are saved values.
 */
using UnityEngine;
using Xunit;

/// <summary>Gold pack buttons, BUY and EQUIP on the shop's item boxes.</summary>
public class ShopTests
{
	/// <summary>
	/// A thin wrapper, so every shop run also starts from a cleared save.
	/// </summary>
	static string Run (params string[] args)
	{
		return StartTests.Run (args);
	}

	[Fact]
	public void Gold_pack_button_clicks_and_asks_to_confirm_the_pack ()
	{
		string output = Run ("shop", "gold", "w5000");
		Assert.Contains ("click sound: played\nConfirmPanel: shown\nWarningPanel: hidden\nquestion: Do you want buy 5 Million Gold?\np_item: w5000", output);
	}

	[Fact]
	public void Buy_warns_when_coins_are_below_the_price_and_confirms_from_the_price_up ()
	{
		// 2999 coins warn while 3000 confirm, so a price of exactly the saved coins is enough to
		// buy.
		Assert.Contains ("ConfirmPanel: hidden\nWarningPanel: shown", Run ("shop", "buy", "3", "coin=2999"));
		string output = Run ("shop", "buy", "3", "coin=3000");
		Assert.Contains ("ConfirmPanel: shown\nWarningPanel: hidden\nquestion: Do you want buy Knight Helm?\np_item: item, p_obj: ItemBox3", output);
	}

	[Fact]
	public void Equip_moves_in_use_and_saves_eitems_bonuses_and_knight_stats ()
	{
		string output = Run ("shop", "equip", "34");
		// Equipping 34 moves IN USE away from 33; eitems keeps one id per slot, each between #
		// marks and separated by |.
		Assert.Contains ("ItemBox33: EQUIP\nItemBox34: IN USE\nItemBox35: EQUIP\neitems: #1#|#17#|#34#|#49#", output);
		// Item 34's bonuses are saved under the sword slot keys and show up again in the knight's
		// stats.
		Assert.Contains ("point_d_plus_sword=0, point_a_plus_sword=20, point_m_plus_sword=30, point_c_plus_sword=30", output);
		Assert.Contains ("knight: Attack 20, Defense 0, Magic 30, Critical 30", output);
		Assert.True (GameObject.Find ("ItemBox34/Emark") != null);
		Assert.Null (GameObject.Find ("ItemBox33/Emark"));

		// Equipping 2 replaces only the first entry, and the other three keep their fresh-save
		// ids.
		Assert.Contains ("eitems: #2#|#17#|#33#|#49#", Run ("shop", "equip", "2"));
	}

	[Fact]
	public void Equip_saves_bonuses_only_under_the_box_slot_key ()
	{
		Run ("shop", "equip", "19");
		Assert.Equal (8, PlayerPrefs.GetInt ("point_d_plus_body", 0));
		Assert.Equal (-1, PlayerPrefs.GetInt ("point_d_plus_sword", -1));

		ItemboxAct box = GameObject.Find ("ItemBox18").GetComponent<ItemboxAct> ();
		// Once jr is changed, the eitems entry still moves to 18, but point_d_plus_body keeps the
		// 8 from item 19, so the bonus keys follow jr.
		box.jr = "cape";
		box.BtnClick ();
		Assert.Equal ("#1#|#18#|#33#|#49#", PlayerPrefs.GetString ("eitems"));
		Assert.Equal (8, PlayerPrefs.GetInt ("point_d_plus_body", 0));
	}

	[Fact]
	public void Knight_stats_sum_all_four_slots ()
	{
		// Attack sums all four slots: 1 + 2 + 3 + 4 = 10, and Critical comes only from the
		// shield's 7.
		string output = Run ("shop", "buy", "1", "point_a_plus_head=1", "point_a_plus_body=2", "point_a_plus_sword=3", "point_a_plus_shild=4", "point_c_plus_shild=7");
		Assert.Contains ("knight: Attack 10, Defense 0, Magic 0, Critical 7", output);
	}
}
