/*
 * Seven seconds after start, turns the cinematic camera object off and the play camera object on,
 * once.
 */
using UnityEngine;
using System.Collections;

public class Camera_Switch : MonoBehaviour {
	public GameObject CinamaticCamera;
	public GameObject PlayCamera;
	// Use this for initialization
	void Start () {
		StartCoroutine (CamerasWaiting ());
	}
	IEnumerator CamerasWaiting()
	{

		yield return new WaitForSeconds (7);
		CinamaticCamera.SetActive (false);
		PlayCamera.SetActive (true);
	}

}
