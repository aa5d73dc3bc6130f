/*
 * Boss-stage manager: holds pause and knight hp, caches summed attack, magic and critical saved
 * bonuses at Start, plays its sound on Sword_hit and opens SuccessPanel.
 */
using UnityEngine;

public class StageBossManger : MonoBehaviour {

	public bool pause = false;
	// The knight's hp.
	public float hp = 100.0f;

	[HideInInspector]public int point_a;
	[HideInInspector]public int point_m;
	[HideInInspector]public int point_c;

	void Start () {
		point_a = ShopAct.PointPlus("a");
		point_m = ShopAct.PointPlus("m");
		point_c = ShopAct.PointPlus("c");
	}

	public void Sword_hit(){
		GetComponent<AudioSource>().Play();
	}

	public void GameSuccess(){
		GameObject.Find("UIRoot2").transform.FindChild("SuccessPanel").gameObject.SetActive(true);
	}
}
