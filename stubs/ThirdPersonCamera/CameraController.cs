// Stand-in for Third Person Camera (ThirdPersonCamera.CameraController): follows its target.
using UnityEngine;

namespace ThirdPersonCamera
{
    public class CameraController : MonoBehaviour
    {
        public Transform target;
        public float distance = 3, height = 1.5f;

        void LateUpdate()
        {
            if (target) transform.position = target.position + Vector3.up * height - transform.forward * distance;
        }
    }
}
