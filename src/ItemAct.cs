/*
 * Pick_clear removes the picked item's object from the scene.
 */
using UnityEngine;

public class ItemAct : MonoBehaviour {

	public void Pick_clear(){
		Destroy(gameObject);
	}
}
