/*
 * At Start caches the summed saved attack, magic and critical bonuses of all four slots.
 */
using UnityEngine;

public class StageManger : MonoBehaviour {

	[HideInInspector]public int point_a;
	[HideInInspector]public int point_m;
	[HideInInspector]public int point_c;

	void Start () {
		point_a = ShopAct.PointPlus("a");
		point_m = ShopAct.PointPlus("m");
		point_c = ShopAct.PointPlus("c");
	}
}
