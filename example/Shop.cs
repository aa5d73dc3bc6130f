/*
 * Builds a bare shop panel and presses one button synchronously, then prints what the click
 * changed. The output covers the sound, the panels, the pending purchase in LobbyManager, each
 * item box label, the saved equipped list, slot bonuses and knight stat labels. No frame runs, so
 * only effects reached directly from the click show. ItemBox builds one box per item in the chosen
 * slot, and Shown reports an object's own active flag.
 */
using System;
using System.Linq;
using UnityEngine;

public static partial class Program
{
	static readonly string[] Stats = { "Attack", "Defense", "Magic", "Critical" };

	/// <summary>
	/// The shop panel; "gold CODE" clicks a gold pack button, "buy ID" and "equip ID" build one
	/// item box per item of ID's slot and click ID's.
	/// </summary>
	static void Shop (string action, string code)
	{
		Make ("CommonManager").AddComponent<CommonManager> ().gameObject.AddComponent<AudioSource> ();
		Make ("SceneManager").AddComponent<LobbyManager> ();
		GameObject panel = Make ("ShopPanel");
		panel.AddComponent<ShopAct> ();
		Make ("Label", Make ("Box", Make ("ConfirmPanel", panel, false))).AddComponent<UILabel> ();
		Make ("WarningPanel", panel, false);
		GameObject knight = Make ("KnightData", panel);
		foreach (string stat in Stats) {
			Make (stat, knight).AddComponent<UILabel> ();
		}

		string slot = null;
		if (action == "gold") {
			// Sends CODE_click to the gold box; for example, "gold pack1" calls pack1_click if
			// ItemboxAct has it, and an unknown name does nothing.
			Make ("GoldBox").AddComponent<ItemboxAct> ().gameObject.SendMessage (code + "_click");
		} else {
			ItemsDataList items = new ItemsDataList ("Data/items");
			items.Load ();
			ItemsData chosen;
			items.GetItemsData (int.Parse (code), out chosen);
			slot = chosen.type;
			// The '#' around each id keeps matches exact: in the default "#1#|#17#|#33#|#49#", id
			// 1 is in use but 7 and 11 are not.
			string eitems = PlayerPrefs.GetString ("eitems", "#1#|#17#|#33#|#49#");
			// Only ids 1 to 99 are scanned, so CODE must lie in that range for its own box to
			// exist for the Find below.
			foreach (int id in Enumerable.Range (1, 99)) {
				ItemsData item;
				if (items.GetItemsData (id, out item) && item.type == slot) {
					bool inUse = action == "equip" && eitems.Contains ("#" + id + "#");
					ItemBox (item, action == "buy" ? "BUY" : inUse ? "IN USE" : "EQUIP", inUse);
				}
			}
			GameObject.Find ("ItemBox" + code).GetComponent<ItemboxAct> ().BtnClick ();
		}

		LobbyManager lobby = GameObject.Find ("SceneManager").GetComponent<LobbyManager> ();
		Console.WriteLine ("click sound: " + (GameObject.Find ("CommonManager").GetComponent<AudioSource> ().isPlaying ? "played" : "none"));
		Console.WriteLine ("ConfirmPanel: " + Shown (panel.transform.FindChild ("ConfirmPanel").gameObject));
		Console.WriteLine ("WarningPanel: " + Shown (panel.transform.FindChild ("WarningPanel").gameObject));
		Console.WriteLine ("question: " + panel.transform.FindChild ("ConfirmPanel/Box/Label").GetComponent<UILabel> ().text);
		Console.WriteLine ("p_item: {0}, p_obj: {1}", lobby.p_item, lobby.p_obj == null ? "none" : lobby.p_obj.name);
		foreach (GameObject box in GameObject.FindGameObjectsWithTag ("ItemBox")) {
			Console.WriteLine (box.name + ": " + box.transform.FindChild ("PBtn/Label").GetComponent<UILabel> ().text);
		}
		Console.WriteLine ("eitems: " + PlayerPrefs.GetString ("eitems", "(none)"));
		if (slot != null) {
			// For slot head this prints point_d_plus_head, point_a_plus_head, point_m_plus_head
			// and point_c_plus_head, each 0 when unsaved.
			Console.WriteLine (slot + " bonuses: " + string.Join (", ", "damc".Select (p => "point_" + p + "_plus_" + slot + "=" + PlayerPrefs.GetInt ("point_" + p + "_plus_" + slot, 0))));
		}
		// These labels stay empty unless the click led to ShopAct.KnightDataSet.
		Console.WriteLine ("knight: " + string.Join (", ", Stats.Select (s => s + " " + knight.transform.FindChild (s).GetComponent<UILabel> ().text)));
	}

	static void ItemBox (ItemsData item, string label, bool inUse)
	{
		GameObject box = Make ("ItemBox" + item.id);
		box.tag = "ItemBox";
		box.AddComponent<ItemboxAct> ().jr = item.type;
		GameObject button = Make ("PBtn", box);
		button.AddComponent<UISprite> ().spriteName = inUse ? "Button_Equipped" : "Button_Equip";
		button.AddComponent<UIButton> ().normalSprite = button.GetComponent<UISprite> ().spriteName;
		Make ("Label", button).AddComponent<UILabel> ().text = label;
		Make ("Coin_value", box).AddComponent<UILabel> ().text = item.coin.ToString ();
		Make ("Name", box).AddComponent<UILabel> ().text = item.name;
		Make ("Image", box).AddComponent<UISprite> ().spriteName = item.id.ToString ();
		Make ("Emark", box, inUse);
	}

	/// <summary>
	/// Reads activeSelf, so a child of a hidden panel still reads as shown.
	/// </summary>
	static string Shown (GameObject go)
	{
		return go.activeSelf ? "shown" : "hidden";
	}
}
