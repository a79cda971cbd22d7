/*
 * Drives a driver's IK inside a car and seats passengers in it. When IsMyCar is true and IK is
 * set, Update pins the driver's hands, feet, thighs and shoulders to this car's transforms each
 * frame. SetPlayerDown claims the first seat marked empty in a DetaSerializ and moves the
 * passenger's rig under that seat. It aims the passenger's leg and thigh effectors at the seat and
 * remembers the seat list and index x. SetPlayerUp uses those two to free the seat and release the
 * effectors.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class InteriorScript : MonoBehaviour
{
    public GameObject CameraPos;
    public GameObject RPM;
    public GameObject Speed;
    public GameObject Steer;
    public GameObject CameraTarget;
    public GameObject Driver;

    /// <summary>
    /// The driver's solver; Update does nothing while it is null.
    /// </summary>
    public FullBodyBipedIK IK;

    /// <summary>
    /// Index of the seat taken by the last SetPlayerDown, -1 when none. SetPlayerDown adds one for
    /// each seat it checks, so the index is right only when it starts at -1.
    /// </summary>
    public int x = -1;
    /// <summary>
    /// Only when true does Update drive the driver's effectors.
    /// </summary>
    public bool IsMyCar;
    public Transform LeftHand;
    public Transform RightHand;
    public Transform Leftleg;
    public Transform rightLeg;
    public Transform LeftThigh;
    public Transform RightThigh;
    public Transform LeftShoulder;
    public Transform RightShoulder;

    public Transform DriverPos;

    public DetaSerializ DetaCh;
    /// <summary>
    /// The seat list given to the last SetPlayerDown and read by SetPlayerUp; it is the caller's
    /// object, so IsEmpty changes show there too.
    /// </summary>
    DetaSerializ PassengerSeats;
    /// <summary>
    /// Hands, feet and thighs get weight 1 and shoulders 0.5, as in the per-frame driver pinning.
    /// </summary>
    void Update()
    {
        if (IK == null)
        {
            return;
        }
        if (IsMyCar)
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
            IK.solver.leftShoulderEffector.positionWeight = 0.5f;
            IK.solver.leftShoulderEffector.rotationWeight = 0.5f;

            IK.solver.rightShoulderEffector.position = RightShoulder.position;
            IK.solver.rightShoulderEffector.rotation = RightShoulder.rotation;
            IK.solver.rightShoulderEffector.positionWeight = 0.5f;
            IK.solver.rightShoulderEffector.rotationWeight = 0.5f;
            // On each frame this is the local car, x goes back to -1, so the next SetPlayerDown
            // counts seats from 0.
            x = -1;
        }
    }

    /// <summary>
    /// Zeroes the weights of all eight driver effectors and leaves their positions; IK must be set,
    /// as nothing here checks for null.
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
       
    }

    /// <summary>
    /// The IK parameter is the passenger's solver and hides the driver's IK field here. Example:
    /// seats 0 and 1 taken, seat 2 empty, x at -1: x becomes 0, 1, 2, seat 2 is claimed and x stays
    /// 2. With no empty seat, nothing is claimed and x ends at the array length.
    /// </summary>
    public void SetPlayerDown(FullBodyBipedIK IK, DetaSerializ DetaChx)
    {

        PassengerSeats = DetaChx;

        foreach (DetaSerializ.DataRaw seat in DetaChx.raw)
        {
            x++;
            // seat is a copy of the struct, so the empty flag is cleared through raw[x] below, not
            // through seat.
            if (seat.IsEmpty == true)
            {
                Debug.Log(seat.PlayerPos.gameObject.name + "    xmxmxmxmxmxmxmxm");
                // The parent of the passenger's IK object now sits under the seat's PlayerPos.
                IK.gameObject.transform.parent.transform.parent = seat.PlayerPos;
                // SyncPos stays off while seated; SetPlayerUp turns it back on.
                IK.gameObject.transform.parent.GetComponent<CharacterInput>().SyncPos = false;
                // The target ties the foot to the seat transform, and the position and weights
                // apply it at once; SetPlayerUp clears the target.
                IK.solver.leftFootEffector.target = seat.Leftleg;

                IK.solver.leftFootEffector.position = seat.Leftleg.position;
                IK.solver.leftFootEffector.rotation = seat.Leftleg.rotation;
                IK.solver.leftFootEffector.positionWeight = 1f;
                IK.solver.leftFootEffector.rotationWeight = 1f;

                IK.solver.rightFootEffector.target = seat.rightLeg;
                IK.solver.rightFootEffector.position = seat.rightLeg.position;
                IK.solver.rightFootEffector.rotation = seat.rightLeg.rotation;
                IK.solver.rightFootEffector.positionWeight = 1f;
                IK.solver.rightFootEffector.rotationWeight = 1f;

                IK.solver.leftThighEffector.target = seat.LeftThigh;
                IK.solver.leftThighEffector.position = seat.LeftThigh.position;
                IK.solver.leftThighEffector.rotation = seat.LeftThigh.rotation;
                IK.solver.leftThighEffector.positionWeight = 1f;
                IK.solver.leftThighEffector.rotationWeight = 1f;

                IK.solver.rightThighEffector.target = seat.RightThigh;
                IK.solver.rightThighEffector.position = seat.RightThigh.position;
                IK.solver.rightThighEffector.rotation = seat.RightThigh.rotation;
                IK.solver.rightThighEffector.positionWeight = 1f;
                IK.solver.rightThighEffector.rotationWeight = 1f;

                // With arm mapping weight 0 the solver no longer moves the passenger's arms.
                IK.solver.leftArmMapping.weight = 0;
                IK.solver.rightArmMapping.weight = 0;
                DetaChx.raw[x].IsEmpty = false;

                // Only the first empty seat is taken.
                break;

            }


        }


       
    }

    /// <summary>
    /// Frees the slot claimed by SetPlayerDown through PassengerSeats and x, and must follow it; otherwise
    /// x is -1 and the index is out of range.
    /// </summary>
    public void SetPlayerUp(FullBodyBipedIK IK)
    {
        IK.gameObject.transform.parent.GetComponent<CharacterInput>().SyncPos = true;
        PassengerSeats.raw[x].IsEmpty = true;
        x = -1;
        // Targets are cleared along with the weights, so the legs no longer follow the seat after
        // standing.
        IK.solver.leftFootEffector.target = null;
        IK.solver.leftFootEffector.positionWeight = 0;
        IK.solver.leftFootEffector.rotationWeight = 0;

        IK.solver.rightFootEffector.target = null;
        IK.solver.rightFootEffector.positionWeight = 0;
        IK.solver.rightFootEffector.rotationWeight = 0;

        IK.solver.leftThighEffector.target = null;
        IK.solver.leftThighEffector.positionWeight = 0;
        IK.solver.leftThighEffector.rotationWeight = 0;

        IK.solver.rightThighEffector.target = null;
        IK.solver.rightThighEffector.positionWeight = 0;
        IK.solver.rightThighEffector.rotationWeight = 0;

    }
}

/// <summary>
/// Marked serializable, so Unity can show and store the seat array on a component that holds one;
/// raw starts with four seats.
/// </summary>
[System.Serializable]
public class DetaSerializ
{
    [System.Serializable]
    public struct DataRaw
    {
        public Transform PlayerPos;
        public Transform Leftleg;
        public Transform rightLeg;
        public Transform LeftThigh;
        public Transform RightThigh;
        /// <summary>
        /// SetPlayerDown takes only seats where this is true and clears it, and SetPlayerUp sets it
        /// back.
        /// </summary>
        public bool IsEmpty;
        public int PlayerNumber;
    }

    public DataRaw[] raw = new DataRaw[4];
}
