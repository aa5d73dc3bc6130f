/*
 * Pick_clear adds coin_plus to the text-stored saved coin count and removes the coin.
 */
using UnityEngine;

public class CoinAct : MonoBehaviour {

	public int coin_plus = 1;

	public void Pick_clear(){
		long coin = long.Parse(PlayerPrefs.GetString("coin", "0"));
		PlayerPrefs.SetString("coin", (coin + coin_plus).ToString());
		Destroy(gameObject);
	}
}
