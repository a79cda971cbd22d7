/*
 * Makes this camera follow an orbit camera's position and rotation every frame, easing the
 * position in briefly after the orbit target changes to the selected block.
 */
using UnityEngine;

namespace RoadSystem
{
    public class BuilderCamera : MonoBehaviour
    {

        public static Vector3 desiredPosition;
        public float distance = 10.0f;

        Vector3 targetPosition;

        static Vector3 vel;
        float touchDist;

        bool copy = true;

        public UltimateOrbitCamera uoc;


        Vector2 lastMousePos;

        /// <summary>
        /// Retargets the orbit camera to the selected block and switches to smoothing for half a
        /// second, until Copy restores direct copying; nothing happens without a selection.
        /// </summary>
        public void SetCameraTarget()
        {
            if (RoadBuilder.selectedBlock)
            {
              
                uoc.target = RoadBuilder.selectedBlock.transform;
                copy = false;
                Invoke("Copy", 0.5f);
            }
        }


        void Copy()
        {
            copy = true;
        }

        void Update()
        {

            // While copying, the position snaps; otherwise SmoothDamp closes the gap over about
            // 0.2 seconds, keeping its velocity in the static vel between frames.
            if (copy)
                transform.position = uoc.transform.position;
            else
                transform.position = Vector3.SmoothDamp(transform.position, uoc.transform.position, ref vel, 0.2f);

            // Rotation is copied directly even while position is smoothing.
            transform.rotation = uoc.transform.rotation;
        }

        void OrbitCamera()
        {

            if (Input.GetMouseButton(0))
            {
                if (lastMousePos != Vector2.zero)
                {
                    float powerX = Vector2.Distance(lastMousePos, Input.mousePosition);

                    Vector3 deltaMove = (Input.mousePosition - new Vector3(lastMousePos.x, lastMousePos.y)) * powerX * Time.deltaTime;
                    transform.Rotate(-deltaMove.y, deltaMove.x, 0);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);

                }

                lastMousePos = Input.mousePosition;
            }
            else
            {
                lastMousePos = Vector2.zero;
            }

        }

    }
}
