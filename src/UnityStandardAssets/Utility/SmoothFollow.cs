using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
	{
	    [SerializeField] private Transform target;
	    [SerializeField] private float rotationDamping;
	    [SerializeField] private float heightDamping;
	    [SerializeField] private float distance = 10.0f;
	    [SerializeField] private float height = 5.0f;

        // Use this for initialization
        void Start ()
		{
		}
		
		// Update is called once per frame
		void LateUpdate ()
		{
            // early out if we don't have a target
			if (!target)
                return;

		    var wantedRotationAngle = target.eulerAngles.y;
		    var wantedHeight = target.position.y + height;

		    var currentRotationAngle = transform.eulerAngles.y;
		    var currentHeight = transform.position.y;

			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			// Each frame moves a share of rotationDamping or heightDamping times deltaTime of the
			// gap. For example, 2 at 60 fps closes about 3% per frame. Zero freezes that axis.
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			// Convert the angle into a rotation
			var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			// The offset uses only the damped yaw, so the target's pitch and roll never move the
			// camera. The height set here is replaced on the next line.
			transform.position -= currentRotation * Vector3.forward * distance;

			// Set the height of the camera
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			
			// Always look at the target
			transform.LookAt (target);
		}
	}
}
