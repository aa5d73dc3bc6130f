using UnityEngine;

public class LobbyManager : MonoBehaviour {

	// What the confirm panel will buy: a gold pack code, or "item" with the item box in p_obj.
	public string p_item;
	public GameObject p_obj;
}
