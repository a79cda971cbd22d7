/*
 * Eases toward the target's position each frame but copies its rotation instantly.
 */
using UnityEngine;

public class CameraHelper : MonoBehaviour {
	public Transform target;
	/// <summary>
	/// SmoothDamp's running velocity, kept between frames.
	/// </summary>
	Vector3 vel;

	void Update () 
	{
		transform.position = Vector3.SmoothDamp (transform.position, target.position, ref vel, 0.1f);
		transform.rotation = target.rotation;
	}
}
