/*
 * Shop item box handler for a Unity shop screen. The gold-pack handlers and the BUY branch of
 * BtnClick only record a pending choice on LobbyManager and open ShopPanel's confirm dialog; no
 * gold or prefs change here. The EQUIP branch swaps which box shows "IN USE" and rewrites the
 * "eitems" pref token for the slot. It also stores the new item's stats from the items CSV under
 * slot-specific PlayerPrefs keys. Every BtnClick ends by asking ShopAct to refresh the knight
 * display.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class ItemboxAct : MonoBehaviour {

    /// <summary>
    /// Slot name matched in BtnClick against "head", "body", "sword" and "shild"; any other value
    /// saves no stats. It is hidden in the Inspector.
    /// </summary>
    [HideInInspector]public string jr;

    void Start ()
    {

    }
    void Update ()
    {
        
    }

    /// <summary>
    /// Each gold-pack handler follows one pattern: play the click sound, store a pack code in
    /// p_item, then open the confirm dialog with a matching question.
    /// </summary>
    public void w1000_click()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();
        GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "w1000";
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text = "Do you want buy 500,000 Gold?";
    }
    public void w3000_click()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();
        GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "w3000";
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text = "Do you want buy 2 Million Gold?";
    }
    public void w5000_click()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();
        GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "w5000";
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text = "Do you want buy 5 Million Gold?";
    }
    public void w10000_click()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();
        GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "w10000";
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text = "Do you want buy 50 Million Gold?";
    }
    public void w30000_click()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();
        GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "w30000";
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text = "Do you want buy 200 Million Gold?";
    }
    public void w50000_click()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();
        GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "w50000";
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
        GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text = "Do you want buy 400 Million Gold?";
    }

    /// <summary>
    /// Picks its action from the box's own button label: "BUY" checks funds, "EQUIP" equips, and
    /// any other label, such as "IN USE", only plays the sound and refreshes.
    /// </summary>
    public void BtnClick()
    {
        GameObject.Find("CommonManager").GetComponent<CommonManager>().Button_click();

        if (this.transform.FindChild("PBtn/Label").GetComponent<UILabel>().text == "BUY")
        {
            // Coins are kept as a string pref and parsed as long, defaulting to 0 when unset; a
            // non-numeric value makes long.Parse throw.
            long coin = long.Parse(PlayerPrefs.GetString("coin", "0"));
            // The price comes from the Coin_value label text, so it must be numeric. Example: 300
            // coins against a price of 500 opens WarningPanel instead of the confirm dialog.
            if (coin < int.Parse(this.transform.FindChild("Coin_value").GetComponent<UILabel>().text))
            {
                GameObject.Find("ShopPanel").transform.FindChild("WarningPanel").gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
                GameObject.Find("ShopPanel").transform.FindChild("ConfirmPanel/Box/Label").GetComponent<UILabel>().text =
                    "Do you want buy " + this.transform.FindChild("Name").GetComponent<UILabel>().text + "?";
                // Unlike the gold packs, an item purchase also records this box in p_obj so the
                // chosen item stays identified while the dialog is open.
                GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_item = "item";
                GameObject.Find("SceneManager").GetComponent<LobbyManager>().p_obj = this.transform.gameObject;
            }
        }
        else if (this.transform.FindChild("PBtn/Label").GetComponent<UILabel>().text == "EQUIP")
        {
            // Equipped items are stored as "#id#" tokens joined by "|"; the # delimiters stop
            // "#1#" from matching inside "#17#".
            string eitems = PlayerPrefs.GetString("eitems", "#1#|#17#|#33#|#49#");
            GameObject[] itembox = GameObject.FindGameObjectsWithTag("ItemBox");
            // Stays "#1#" when no box is currently "IN USE", so in that case the "#1#" token is
            // the one replaced.
            string p_items = "#1#";

            ItemsDataList itemsDataList = new ItemsDataList("Data/items");
            itemsDataList.Load();
            ItemsData itemsData;

            // Resets every "IN USE" box with the ItemBox tag, whatever its slot. If several are
            // found, p_items keeps the id of the last one.
            foreach (GameObject ibox in itembox)
            {
                if (ibox.transform.FindChild("PBtn/Label").GetComponent<UILabel>().text == "IN USE")
                {
                    // The item id is the Image sprite name, which int.Parse requires to be
                    // numeric.
                    int i = int.Parse(ibox.transform.FindChild("Image").GetComponent<UISprite>().spriteName);
                    p_items = "#" + i + "#";
                    itemsDataList.GetItemsData(i, out itemsData); 
                    ibox.transform.FindChild("PBtn").GetComponent<UISprite>().spriteName = "Button_Equip";
                    ibox.transform.FindChild("PBtn").GetComponent<UIButton>().normalSprite = "Button_Equip";
                    ibox.transform.FindChild("PBtn/Label").GetComponent<UILabel>().text = "EQUIP";
                    ibox.transform.FindChild("Emark").gameObject.SetActive(false);
                }
            }

            // This box is marked only after the loop, so the reset above cannot undo it.
            this.transform.FindChild("Emark").gameObject.SetActive(true);
            this.transform.FindChild("PBtn").GetComponent<UISprite>().spriteName = "Button_Equipped";
            this.transform.FindChild("PBtn").GetComponent<UIButton>().normalSprite = "Button_Equipped";
            this.transform.FindChild("PBtn/Label").GetComponent<UILabel>().text = "IN USE";

            int i2 = int.Parse(this.transform.FindChild("Image").GetComponent<UISprite>().spriteName);
            // Example: eitems "#1#|#17#|#33#|#49#", previously equipped id 17, new id 20 gives
            // "#1#|#20#|#33#|#49#".
            eitems = eitems.Replace(p_items, "#"+i2+"#");
            itemsDataList.GetItemsData(i2, out itemsData); 

            // jr picks the key suffix, so each slot keeps its own defense, attack, magic and
            // critical bonuses, overwriting that slot's previous values.
            if (jr == "head")
            {
                PlayerPrefs.SetInt("point_d_plus_head", itemsData.defense);
                PlayerPrefs.SetInt("point_a_plus_head", itemsData.attack);
                PlayerPrefs.SetInt("point_m_plus_head", itemsData.magic);
                PlayerPrefs.SetInt("point_c_plus_head", itemsData.critical);
            }
            else if (jr == "body")
            {
                PlayerPrefs.SetInt("point_d_plus_body", itemsData.defense);
                PlayerPrefs.SetInt("point_a_plus_body", itemsData.attack);
                PlayerPrefs.SetInt("point_m_plus_body", itemsData.magic);
                PlayerPrefs.SetInt("point_c_plus_body", itemsData.critical);
            }
            else if (jr == "sword")
            {
                PlayerPrefs.SetInt("point_d_plus_sword", itemsData.defense);
                PlayerPrefs.SetInt("point_a_plus_sword", itemsData.attack);
                PlayerPrefs.SetInt("point_m_plus_sword", itemsData.magic);
                PlayerPrefs.SetInt("point_c_plus_sword", itemsData.critical);
            }
            else if (jr == "shild")
            {
                PlayerPrefs.SetInt("point_d_plus_shild", itemsData.defense);
                PlayerPrefs.SetInt("point_a_plus_shild", itemsData.attack);
                PlayerPrefs.SetInt("point_m_plus_shild", itemsData.magic);
                PlayerPrefs.SetInt("point_c_plus_shild", itemsData.critical);
            }

            // Saved even when jr matched no slot.
            PlayerPrefs.SetString("eitems", eitems);   
        }

        // Runs after every branch, so the knight display reflects any stat change.
        GameObject.Find("ShopPanel").GetComponent<ShopAct>().KnightDataSet();
    }

}
