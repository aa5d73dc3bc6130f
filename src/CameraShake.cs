/*
 * While shake is positive, each Update jitters x and y by up to shakeAmount around the Start
 * position and counts shake down by deltaTime, then snaps back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	// Seconds of shaking left.
	public float shake = 0.0f;
	public float shakeAmount = 0.1f;

	private Vector3 originalPos;

	void Start () {
		originalPos = transform.localPosition;
	}

	void Update () {
		if(shake > 0.0f){
			transform.localPosition = originalPos + new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)) * shakeAmount;
			shake -= Time.deltaTime;
		}else{
			shake = 0.0f;
			transform.localPosition = originalPos;
		}
	}
}
