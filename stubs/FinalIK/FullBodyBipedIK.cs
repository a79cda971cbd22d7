// Stand-in for Final IK (RootMotion.FinalIK.FullBodyBipedIK) and its RootMotion.Demos third-person character.
using UnityEngine;

namespace RootMotion.FinalIK
{
    [System.Serializable]
    public class IKEffector
    {
        public Transform target;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public float positionWeight, rotationWeight;
    }

    [System.Serializable]
    public class IKMappingLimb
    {
        public float weight = 1;
    }

    [System.Serializable]
    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector = new IKEffector(), rightHandEffector = new IKEffector(),
            leftFootEffector = new IKEffector(), rightFootEffector = new IKEffector(),
            leftThighEffector = new IKEffector(), rightThighEffector = new IKEffector(),
            leftShoulderEffector = new IKEffector(), rightShoulderEffector = new IKEffector();
        public IKMappingLimb leftArmMapping = new IKMappingLimb(), rightArmMapping = new IKMappingLimb();

        public IKEffector[] effectors => new[] { leftHandEffector, rightHandEffector, leftFootEffector, rightFootEffector,
            leftThighEffector, rightThighEffector, leftShoulderEffector, rightShoulderEffector };
    }

    // Each frame an effector with a target takes the target's pose.
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();

        /// <summary>
        /// The stub only copies each target's pose into its effector. No bone moves and the weights
        /// are ignored, whereas Final IK solves the body toward the weighted effectors.
        /// </summary>
        void LateUpdate()
        {
            foreach (IKEffector e in solver.effectors)
            {
                if (!e.target) continue;
                e.position = e.target.position;
                e.rotation = e.target.rotation;
            }
        }
    }
}

namespace RootMotion.Demos
{
    // Reads the move axes into state.move, relative to the camera's heading.
    public class UserControlThirdPerson : MonoBehaviour
    {
        public struct State
        {
            public Vector3 move;
            public bool setDown;
        }

        public State state;
        public Transform cam;

        void Update()
        {
            Vector3 input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            state.move = (cam ? Quaternion.Euler(0, cam.eulerAngles.y, 0) : Quaternion.identity) * input;
        }
    }

    // Walks along the user control's move (half speed when set down) and faces that way.
    public class CharacterThirdPerson : MonoBehaviour
    {
        public float moveSpeed = 3;

        void Update()
        {
            UserControlThirdPerson.State s = GetComponent<UserControlThirdPerson>().state;
            if (s.move == Vector3.zero) return;
            transform.position += s.move * (s.setDown ? moveSpeed / 2 : moveSpeed) * Time.deltaTime;
            transform.rotation = Quaternion.LookRotation(s.move);
        }
    }

    public class CharacterAnimationThirdPersonIK : MonoBehaviour
    {
    }
}
