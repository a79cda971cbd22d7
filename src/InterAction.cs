/*
 * Each frame, pins eight effectors of a FinalIK full-body biped solver to scene transforms: hands,
 * feet and thighs at full weight, shoulders at half. ReSet turns this off.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;


public class InterAction : MonoBehaviour
{

    /// <summary>
    /// Update reads this solver and all eight transforms every frame, so all must be assigned.
    /// </summary>
    public FullBodyBipedIK IK;

    /// <summary>
    /// Moving these transforms moves the matching limbs on the next frame.
    /// </summary>
    public Transform LeftHand;
    public Transform RightHand;
    public Transform Leftleg;
    public Transform rightLeg;
    public Transform LeftThigh;
    public Transform RightThigh;
    public Transform LeftShoulder;
    public Transform RightShoulder;

    public InterAction()
    {

    }

    IEnumerator Start()
    {

        yield return new WaitForSeconds(2);

    }

    /// <summary>
    /// World position and rotation are copied each frame, so limbs follow moving transforms.
    /// Weights are written again every frame as well, so zeroing them only lasts while the
    /// component is disabled.
    /// </summary>
    void Update()
    {
        IK.solver.leftHandEffector.position = LeftHand.position;
        IK.solver.leftHandEffector.rotation = LeftHand.rotation;
        IK.solver.leftHandEffector.positionWeight = 1f;
        IK.solver.leftHandEffector.rotationWeight = 1f;

        IK.solver.rightHandEffector.position = RightHand.position;
        IK.solver.rightHandEffector.rotation = RightHand.rotation;
        IK.solver.rightHandEffector.positionWeight = 1f;
        IK.solver.rightHandEffector.rotationWeight = 1f;


        IK.solver.leftFootEffector.position = Leftleg.position;
        IK.solver.leftFootEffector.rotation = Leftleg.rotation;
        IK.solver.leftFootEffector.positionWeight = 1f;
        IK.solver.leftFootEffector.rotationWeight = 1f;

        IK.solver.rightFootEffector.position = rightLeg.position;
        IK.solver.rightFootEffector.rotation = rightLeg.rotation;
        IK.solver.rightFootEffector.positionWeight = 1f;
        IK.solver.rightFootEffector.rotationWeight = 1f;

        IK.solver.leftThighEffector.position = LeftThigh.position;
        IK.solver.leftThighEffector.rotation = LeftThigh.rotation;
        IK.solver.leftThighEffector.positionWeight = 1f;
        IK.solver.leftThighEffector.rotationWeight = 1f;

        IK.solver.rightThighEffector.position = RightThigh.position;
        IK.solver.rightThighEffector.rotation = RightThigh.rotation;
        IK.solver.rightThighEffector.positionWeight = 1f;
        IK.solver.rightThighEffector.rotationWeight = 1f;

        IK.solver.leftShoulderEffector.position = LeftShoulder.position;
        IK.solver.leftShoulderEffector.rotation = LeftShoulder.rotation;
        // The shoulders get only half the pull of the other effectors.
        IK.solver.leftShoulderEffector.positionWeight = 0.5f;
        IK.solver.leftShoulderEffector.rotationWeight = 0.5f;

        IK.solver.rightShoulderEffector.position = RightShoulder.position;
        IK.solver.rightShoulderEffector.rotation = RightShoulder.rotation;
        IK.solver.rightShoulderEffector.positionWeight = 0.5f;
        IK.solver.rightShoulderEffector.rotationWeight = 0.5f;
    }

    /// <summary>
    /// Turns every effector weight to 0 so the pose goes back to the animation, and stops Update
    /// from pinning them again until the component is enabled once more.
    /// </summary>
    public void ReSet()
    {
        IK.solver.leftHandEffector.positionWeight = 0;
        IK.solver.leftHandEffector.rotationWeight = 0;

        IK.solver.rightHandEffector.positionWeight = 0;
        IK.solver.rightHandEffector.rotationWeight = 0;

        IK.solver.leftFootEffector.positionWeight = 0;
        IK.solver.leftFootEffector.rotationWeight = 0;

        IK.solver.rightFootEffector.positionWeight = 0;
        IK.solver.rightFootEffector.rotationWeight = 0;

        IK.solver.leftThighEffector.positionWeight = 0;
        IK.solver.leftThighEffector.rotationWeight = 0;

        IK.solver.rightThighEffector.positionWeight = 0;
        IK.solver.rightThighEffector.rotationWeight = 0;

        IK.solver.leftShoulderEffector.positionWeight = 0;
        IK.solver.leftShoulderEffector.rotationWeight = 0;

        IK.solver.rightShoulderEffector.positionWeight = 0;
        IK.solver.rightShoulderEffector.rotationWeight = 0;
        enabled = false;
    }
}
