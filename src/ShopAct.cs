using UnityEngine;

public class ShopAct : MonoBehaviour {

	static string[] slots = { "head", "body", "sword", "shild" };

	/// <summary>
	/// The knight's point of one kind ("a", "d", "m" or "c"): the saved bonuses of all four slots.
	/// </summary>
	public static int PointPlus(string point){
		int sum = 0;
		foreach(string slot in slots){
			sum += PlayerPrefs.GetInt("point_" + point + "_plus_" + slot, 0);
		}
		return sum;
	}

	public void KnightDataSet(){
		transform.FindChild("KnightData/Attack").GetComponent<UILabel>().text = PointPlus("a").ToString();
		transform.FindChild("KnightData/Defense").GetComponent<UILabel>().text = PointPlus("d").ToString();
		transform.FindChild("KnightData/Magic").GetComponent<UILabel>().text = PointPlus("m").ToString();
		transform.FindChild("KnightData/Critical").GetComponent<UILabel>().text = PointPlus("c").ToString();
	}
}
