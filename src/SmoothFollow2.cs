/*
 * Each frame snaps this object to an offset from a target and turns it toward it; the target is
 * found by tag three seconds after start and again after any update error.
 */
using UnityEngine;
using System.Collections;

public class SmoothFollow2 : MonoBehaviour {
	
	public Transform target;
	public float smoothDeltaTime;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	private float damping1 = 5.0f;
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 10.0f;

	void Start()
	{
		StartCoroutine(waitcar	());
	}
		IEnumerator waitcar()
		{
		yield return new WaitForSeconds (3);
		 target = 	GameObject.FindGameObjectWithTag("CarCam").transform;
		}
		
	void  Update() {
		try{
		Vector3 wantedPosition;
		// The offset is in the target's local space, so it turns with the target.
		if (followBehind)  
			wantedPosition = target.TransformPoint(0, height, -distance);
		else
			wantedPosition = target.TransformPoint(0, height, distance);
		
		damping1 = Time.deltaTime * damping; 
		
		 this.transform.position =wantedPosition;
		
		if (smoothRotation) {
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			// Each frame covers deltaTime × rotationDamping of the remaining turn, e.g. 0.02 × 10
			// = 0.2.
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt (target);
		}catch
		{
		StartCoroutine(waitcar	());
		}
	}
}
