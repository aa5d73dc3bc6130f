/*
 * Whenever enabled, waits half a second, then hides the F_Pick child of the Fairy object.
 */
using UnityEngine;
using System.Collections;

public class f_pick_act : MonoBehaviour {

	void   OnEnable () {
	StartCoroutine("F_pick_destroy");	
	}

	IEnumerator F_pick_destroy()
	{
		
		yield return new WaitForSeconds(0.5f);
		// Both objects are looked up by name here, so a missing Fairy or F_Pick throws.
		GameObject.Find("Fairy").transform.FindChild("F_Pick").gameObject.SetActive(false);	
	}
	
}
