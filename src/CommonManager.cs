/*
 * Button_click plays the AudioSource on the same object.
 */
using UnityEngine;

public class CommonManager : MonoBehaviour {

	public void Button_click(){
		GetComponent<AudioSource>().Play();
	}
}
