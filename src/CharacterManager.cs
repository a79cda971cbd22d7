/*
 * Switches a player's character between walking on foot and sitting in a car, both offline and
 * across Photon. Awake finds the character rig under the car, gives its IK to the car's interior
 * script and, when IsMinex is set, hooks up the cameras and six animation buttons. Update reads
 * the "xmx" button. Online it calls EnterExitRPC and then sends the result as a buffered
 * EnterExitRPCother to other clients; offline it toggles in place. EnableForInterior and
 * DesableForInterior change the character's physics, controllers and parent, and the fields InCar,
 * IsMyCar, CameraTemp, RemoteCar and OtherPlayerId carry state between these calls and the RPC
 * handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using RootMotion.FinalIK;
using RootMotion.Demos;
using ThirdPersonCamera;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Sits on the car root next to RCCCarControllerV2, CarTexts and PhotonView, which it reads through
/// GetComponent each time they are needed.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    /// <summary>
    /// Starts true, so the first toggle takes the exit branch unless the inspector value is
    /// changed.
    /// </summary>
    public bool InCar = true;
    /// <summary>
    /// True when the character sits in the car this component is on, false when it is a passenger
    /// in another car. It chooses between engine control and the interior script's seat methods,
    /// and between DriverAnimations and InCarAnimations.
    /// </summary>
    public  bool IsMyCar = true;

    RCCCarControllerV2 RCCCarController;
    /// <summary>
    /// Distance from the character to the car root, recomputed on each toggle; the offline re-entry
    /// only goes ahead when it is 3 or less.
    /// </summary>
    float Dest;
    GameObject CharacterObj;
    GameObject CameraMain;
    GameObject CharacterController;
    public FullBodyBipedIK CharIk;
    public RuntimeAnimatorController InCarAnimations;
    public RuntimeAnimatorController TempAnimationController;
    public RuntimeAnimatorController DriverAnimations;
    /// <summary>
    /// Camera mode saved on exit. On re-entry the mode is set to CameraTemp - 1 before ChangeCamera
    /// runs.
    /// </summary>
    int CameraTemp;
    /// <summary>
    /// Owner ID of the car the character last entered; -1 means none, and the disconnect handler
    /// checks it.
    /// </summary>
    int OtherPlayerId = -1;
    InteriorScript interiorScript;
    CameraController CharackterCamera;
    public RCCCarChange rCCCarChange;
    /// <summary>
    /// Filled in Awake from the PingMenuDemo menu: indexes 0, 1, 2 and 5 fire animator triggers and
    /// indexes 3 and 4 set the crouch flag; at least six entries are needed.
    /// </summary>
    public Button[] MoreButtons;

    /*Setup When Game Start...*/
    void Awake()
    {
        // In the "1_gameUi" scene, setup is skipped and every looked-up field stays unset.
        if (SceneManager.GetActiveScene().name == "1_gameUi")
        {
            return;
        }

        // The rig must be a child named "PlayerMe" with a child "test". It is reset to the car
        // root's origin with zero rotation so later local offsets start from the car.
        CharacterController = transform.FindChild("PlayerMe").gameObject;
        CharacterController.transform.parent = transform;
        CharacterObj = CharacterController.transform.FindChild("test").gameObject;
        CharacterController.transform.localPosition = new Vector3(0, 0, 0);
        CharacterController.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        CharacterController.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        CharIk = CharacterObj.GetComponent<FullBodyBipedIK>();

        RCCCarController = GetComponent<RCCCarControllerV2>();

        // The car's own interior script receives the character's IK so it can pose the character
        // on its seats.
        interiorScript = GetComponent<CarTexts>().inter.GetComponent<InteriorScript>();
        GetComponent<CarTexts>().inter.GetComponent<InteriorScript>().IK = CharIk;
        // Only IsMinex instances take the main camera and the character camera; on others
        // CameraMain and CharackterCamera stay unset, which is why later camera steps check
        // IsMinex.
        if (GetComponent<RCCCarControllerV2>().IsMinex)
        {
            CameraMain = Camera.main.gameObject;
            CharackterCamera = Camera.main.GetComponent<RCCCamManager>().characterCamera;
            CharackterCamera.target = CharacterController.transform;
            CharacterController.GetComponent<UserControlThirdPerson>().cam = CharackterCamera.transform;
        }
        if (RCCCarController.IsMinex)
        {
            rCCCarChange = Camera.main.GetComponent<RCCCarChange>();
                // The button array is read from a sibling menu of the character button, so it
                // belongs to the scene UI and not to this car.
                MoreButtons=rCCCarChange.CharButtonEvnet.gameObject.transform.parent.GetComponent<PingMenuDemo>().MoreButtons;
            // Each listener captures this instance, so every IsMinex car that runs Awake adds its
            // own handlers to the same shared buttons.
            MoreButtons[0].onClick.AddListener(() => { AnimatoinMoves("Armi"); });
            MoreButtons[1].onClick.AddListener(() => { AnimatoinMoves("Dow"); });
            MoreButtons[2].onClick.AddListener(() => { AnimatoinMoves("HandsUp"); });
            MoreButtons[3].onClick.AddListener(() => {
               AnimatoinMovesx(true);
                }
               );
            MoreButtons[4].onClick.AddListener(() => {
               AnimatoinMovesx(false);
                }
                );
            MoreButtons[5].onClick.AddListener(() => { AnimatoinMoves("Tablow"); });
            // Gives the interior orbit camera a zero starting rotation.
            InetFaceCamera();
        }

    }

    /// <summary>
    /// Runs as a coroutine so the online entry check can wait three seconds.
    /// </summary>
    IEnumerator Start()
    {
        // In "3_T_mapCity" the character is put through an exit and then an entry, so physics,
        // controllers and parent end in the in-car state.
        if (SceneManager.GetActiveScene().name == "3_T_mapCity")
        {
            DesableForInterior();
            EnableForInterior();
        }

        yield return new WaitForSeconds(3);

        if (SceneManager.GetActiveScene().name == "Online")
        {
            if (GetComponent<RCCCarControllerV2>().IsMinex)
            {
                // With InCar still true this takes EnterExitRPC's exit branch, returns 0, and the
                // other clients are told to run the same toggle.
                int idx = EnterExitRPC(PhotonNetwork.player.ID);
                if (idx != -1)
                {
                    GetComponent<PhotonView>().RPC("EnterExitRPCother", PhotonTargets.OthersBuffered, idx);
                }
                print(idx);
            }
        }
    }

    /*Player Muve Update*/
    void Update()
    {
        // The whole toggle runs only on the frame the "xmx" button goes down.
        if (ETCInput.GetButtonDown("xmx"))
        {
            Debug.Log("work fine");

            if (SceneManager.GetActiveScene().name == "Online")
            {
                // The ray starts 1 unit above the character's feet and points along its facing,
                // which is the same ray EnterExitRPC casts again.
                Vector3 fwd = CharacterController.transform.TransformDirection(Vector3.forward);
                Debug.DrawRay(CharacterController.transform.position+Vector3.up, fwd, Color.red);
                if (GetComponent<RCCCarControllerV2>().IsMinex)
                {
                    if (!InCar)
                    {
                        RaycastHit hitInfo;
                        // Only a hit whose root object is tagged "PlayerCar" can lead to boarding;
                        // a miss or any other tag does nothing here.
                        if (Physics.Raycast(CharacterController.transform.position + Vector3.up, fwd, out hitInfo) && hitInfo.collider.transform.root.gameObject.tag == "PlayerCar")
                        {
                            // The car belongs to this client, so boarding goes ahead with no seat
                            // check.
                            if (hitInfo.collider.transform.root.gameObject.GetComponent<PhotonView>().isMine)
                            {
                                int idx = EnterExitRPC(PhotonNetwork.player.ID);
                                if (idx != -1)
                                {
                                    GetComponent<PhotonView>().RPC("EnterExitRPCother", PhotonTargets.OthersBuffered, idx);
                                }
                                print(idx);
                            }
                            else
                            {
                                // Boarding another player's car needs at least one seat in its
                                // DetaCh.raw with IsEmpty set. The first empty seat triggers a
                                // single enter call and the loop stops; a full car is ignored.
                                InteriorScript otherInterior = hitInfo.collider.transform.root.gameObject.GetComponent<CharacterManager>().interiorScript;
                                foreach (DetaSerializ.DataRaw seat in otherInterior.DetaCh.raw)
                                {
                                    if (seat.IsEmpty)
                                    {
                                        int idx = EnterExitRPC(PhotonNetwork.player.ID);
                                        if (idx != -1)
                                        {
                                            GetComponent<PhotonView>().RPC("EnterExitRPCother", PhotonTargets.OthersBuffered, idx);
                                        }
                                        print(idx);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // While already in a car, the press always exits, with no raycast.
                        int idx = EnterExitRPC(PhotonNetwork.player.ID);
                        if (idx != -1)
                        {
                            GetComponent<PhotonView>().RPC("EnterExitRPCother", PhotonTargets.OthersBuffered, idx);
                        }
                        print(idx);
                    }
                }
            }
            else
            {
                // Offline there is no raycast: leaving is always allowed and coming back depends
                // only on distance to this car.
                Dest = Vector3.Distance(CharacterObj.transform.position, transform.position);
                if (InCar)
                {
                    CharackterCamera.gameObject.SetActive(true);

                    CharacterController.transform.SetParent(null);
                    DownInPlase();
                    // Camera mode 3 is saved and switched to mode 5 before the main camera is
                    // turned off; any other mode is just saved.
                    if (CameraMain.GetComponent<RCCCamManager>().cameraChangeCount == 3)
                    {
                        CameraTemp = 3;
                        CameraMain.GetComponent<RCCCamManager>().cameraChangeCount = 5;
                        CameraMain.GetComponent<RCCCamManager>().ChangeCamera();
                    }
                    else
                    {
                        CameraTemp = CameraMain.GetComponent<RCCCamManager>().cameraChangeCount;
                    }
                    CameraMain.SetActive(false);
                    DesableForInterior();
                    foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.InCarButtons)
                    {
                        g.SetActive(false);
                    }
                    foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.OutCarButtons)
                    {
                        g.SetActive(true);
                    }
                    InCar = false;
                }
                else if (Dest <= 3)
                {
                    EnableForInterior();
                    CharackterCamera.gameObject.SetActive(false);
                    // With CameraTemp 3, for example, the count becomes 2 and then ChangeCamera
                    // runs.
                    CameraMain.GetComponent<RCCCamManager>().cameraChangeCount = CameraTemp - 1;
                    CameraMain.GetComponent<RCCCamManager>().ChangeCamera();
                    CameraMain.SetActive(true);
                    // If the mode is 3 after the change, the own-car entry is run once more.
                    if (CameraMain.GetComponent<RCCCamManager>().cameraChangeCount == 3)
                    {
                        EnableForInterior();
                    }
                    foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.InCarButtons)
                    {
                        g.SetActive(true);
                    }
                    foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.OutCarButtons)
                    {
                        g.SetActive(false);
                    }
                    InCar = true;
                }
            }
        }
    }

    GameObject RemoteCar;
    GameObject CarR;
    /*Player in The Car Calc*/
    public void EnableForInterior(GameObject car=null)
    {
        if (!IsMyCar)
        {
            // As a passenger, this car's interior is reset and the character's IK is placed using
            // the other car's seat data.
            interiorScript.ReSet();
            interiorScript.SetPlayerDown(CharIk, car.GetComponent<CarTexts>().inter.GetComponent<InteriorScript>().DetaCh);
            Debug.Log("Player On Correct CAR");
        }
        else
        {
            // As the driver, KillOrStartEngine runs, control is handed over and the character is
            // parented under this car's interior object.
            RCCCarController.KillOrStartEngine();
            RCCCarController.canControl = true;
            interiorScript.IsMyCar = true;
            CharacterController.transform.parent= GetComponent<CarTexts>().inter.transform;
            Debug.Log("Player On his car");
        }

        // The character becomes a passive passenger: kinematic, no collisions or capsule, and
        // walking and IK controllers off. It is zeroed at its new parent's origin so it moves with
        // the car.
        CharacterController.GetComponent<Rigidbody>().isKinematic = true;
        CharIk.gameObject.GetComponent<CharacterAnimationThirdPersonIK>().enabled = false;
        CharacterController.GetComponent<CharacterThirdPerson>().enabled = false;
        CharacterController.GetComponent<Rigidbody>().detectCollisions = false;
        CharacterController.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
        CharacterController.GetComponent<CapsuleCollider>().enabled = false;
        CharacterController.GetComponent<UserControlThirdPerson>().enabled = false;
        CharacterController.transform.localPosition = new Vector3(0, 0, 0);
        CharacterController.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        CharacterController.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        CharacterController.SetActive(true);
}
    /*Player Out The Car Calc*/
    public void DesableForInterior()
    {
        Debug.Log("DesableForInterior");
        if(SceneManager.GetActiveScene().name == "3_T_mapCity")
        {
            CharIk.gameObject.GetComponent<CharacterAnimationThirdPersonIK>().enabled = true;
            CharacterController.GetComponent<CharacterThirdPerson>().enabled = true;
            CharacterController.GetComponent<UserControlThirdPerson>().enabled = true;
        }
        else if (GetComponent<PhotonView>().isMine)
        {
            CharIk.gameObject.GetComponent<CharacterAnimationThirdPersonIK>().enabled = true;
            CharacterController.GetComponent<CharacterThirdPerson>().enabled = true;
            CharacterController.GetComponent<UserControlThirdPerson>().enabled = true;
        }
        else
        {
            CharIk.gameObject.GetComponent<CharacterAnimationThirdPersonIK>().enabled = false;
            CharacterController.GetComponent<CharacterThirdPerson>().enabled = false;
            CharacterController.GetComponent<UserControlThirdPerson>().enabled = false;
        }


        // The interior script is fetched again if it is still unset.
        if (interiorScript == null)
        {
            interiorScript = GetComponent<CarTexts>().inter.GetComponent<InteriorScript>();
        }
        // A passenger frees its seat on the other car through SetPlayerUp. A driver toggles the
        // engine, loses control and resets this car's interior.
        if (!IsMyCar)
        {
            interiorScript.SetPlayerUp(CharIk);
        }
        else
        {
            RCCCarController.KillOrStartEngine();
            RCCCarController.canControl = false;
            interiorScript.IsMyCar = false;
            GetComponent<CarTexts>().inter.GetComponent<InteriorScript>().ReSet();
        }
        // This reverses EnableForInterior's physics changes so the character collides and falls
        // again, and the animator goes back to TempAnimationController.
        CharacterController.GetComponent<Rigidbody>().detectCollisions = true;
        CharacterController.GetComponent<Rigidbody>().isKinematic = false;
        CharacterController.GetComponent<CapsuleCollider>().enabled = true;
        CharacterController.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        CharacterObj.GetComponent<Animator>().runtimeAnimatorController = TempAnimationController;
        CharacterController.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        CharacterController.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        CharacterController.SetActive(true);
    }

    /// <summary>
    /// The idx argument is a player ID compared with a car's owner. Returns 0 after an exit or when
    /// the ray hits nothing, -1 when it hits an object not tagged "PlayerCar", and the car's
    /// PhotonView viewID after boarding. Callers send any value other than -1 to the other clients.
    /// </summary>
    public int EnterExitRPC(int idx)
    {
                Vector3 fwd = CharacterController.transform.TransformDirection(Vector3.forward);
                Debug.DrawRay(CharacterController.transform.position + Vector3.up, fwd, Color.red);
        Dest = Vector3.Distance(CharacterObj.transform.position, transform.position);
        // Exit branch: drops the parent, shifts the character out of the car, restores walking and
        // switches the UI to the on-foot buttons.
        if (InCar)
        {
            if (GetComponent<RCCCarControllerV2>().IsMinex)
            {
                CharackterCamera.gameObject.SetActive(true);
            }
            CharacterController.transform.SetParent(null);
            DownInPlase();
           if (GetComponent<RCCCarControllerV2>().IsMinex)
            {
                if (CameraMain.GetComponent<RCCCamManager>().cameraChangeCount == 3)
                {
                    CameraTemp = 3;
                    CameraMain.GetComponent<RCCCamManager>().cameraChangeCount = 5;
                    CameraMain.GetComponent<RCCCamManager>().ChangeCamera();
                }
                else
                {
                    CameraTemp = CameraMain.GetComponent<RCCCamManager>().cameraChangeCount;
                }
                CameraMain.SetActive(false);
            }
            // If this client owns the character and was riding in another car, that car's interior
            // view and interior object are hidden again.
            if (GetComponent<PhotonView>().isMine)
            {
                if (RemoteCar != null)
                {
                    CharacterController.GetComponent<CharacterInput>().InteriorCam.SetActive(false);
                    RemoteCar.GetComponent<ColorPickerTester>().EnableInterior(false);
                    RemoteCar.GetComponent<CarTexts>().inter.SetActive(false);
                    CharackterCamera.gameObject.SetActive(true);
                }
            }
            foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.InCarButtons)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.OutCarButtons)
            {
                g.SetActive(true);
            }
                // After an exit, crouch-on (3) is enabled and crouch-off (4) and the "Tablow"
                // button (5) are disabled.
                if (RCCCarController.IsMinex)
                {
                    MoreButtons[3].interactable =true;
                    MoreButtons[4].interactable = false;
                    MoreButtons[5].interactable = false;
                }
                RCCCarController.UIButtons.FaceCameraToutchBad.SetActive(false);
            DesableForInterior();
            InCar = false;
            return 0;
        }
        else
        {
            RaycastHit hitInfo;
            if (Physics.Raycast(CharacterController.transform.position+Vector3.up, fwd,   out hitInfo))
            {
                if (hitInfo.collider.transform.root.gameObject.tag == "PlayerCar")
                {
                    RemoteCar = hitInfo.collider.transform.root.gameObject;
                    // The car counts as the character's own only when its owner ID equals the
                    // player ID passed in.
                    if (idx == RemoteCar.GetComponent<PhotonView>().ownerId)
                    {
                        IsMyCar = true;
                    }
                    else
                    {
                        IsMyCar = false;
					}

                    if(IsMyCar)
					{
                        foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.InCarButtons)
                        {
                            g.SetActive(true);
                        }
                        foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.OutCarButtons)
                        {
                            g.SetActive(false);
                        }
                    }
                    else
					{
                        // As a passenger, only the on-foot buttons named "Moves" and "Radial" stay
                        // visible.
                        foreach (GameObject g in GetComponent<RCCCarControllerV2>().UIButtons.OutCarButtons)
                        {
                            if (g.name == "Moves"||g.name == "Radial")
                            {
                                g.SetActive(true);
                            }
                            else
                            {
                                g.SetActive(false);
                            }
                        }
                        if (RCCCarController.IsMinex)
                        {
                            MoreButtons[3].interactable =false;
                            MoreButtons[4].interactable = false;
                            MoreButtons[5].interactable =true;
                        }
                        RCCCarController.UIButtons.FaceCameraToutchBad.SetActive(true);
                    }
                    // In the own-car case the character is parented under this car's interior, not
                    // under RemoteCar's.
                    EnableForInterior(RemoteCar);
                    if (IsMyCar)
                    {
                        CharackterCamera.gameObject.SetActive(false);
                        CameraMain.GetComponent<RCCCamManager>().cameraChangeCount = CameraTemp - 1;
                        CameraMain.GetComponent<RCCCamManager>().ChangeCamera();
                        CameraMain.SetActive(true);
                        if (CameraMain.GetComponent<RCCCamManager>().cameraChangeCount == 3)
                        {
                            // EnableForInterior runs again with no argument when the restored
                            // camera mode is 3.
                            EnableForInterior();
                        }
                    }
                    else if (GetComponent<PhotonView>().isMine)
                    {
                        CharackterCamera.gameObject.SetActive(false);
                        CharacterController.GetComponent<CharacterInput>().InteriorCam.SetActive(true);
                        RemoteCar.GetComponent<ColorPickerTester>().EnableInterior(true);
                        RemoteCar.GetComponent<CarTexts>().inter.SetActive(true);
                    } 
                    if (IsMyCar)
                    {
                        CharacterObj.GetComponent<Animator>().runtimeAnimatorController = DriverAnimations;
					}
                    else
                    {
                        CharacterObj.GetComponent<Animator>().runtimeAnimatorController = InCarAnimations;
                    }
                        InCar = true;
                    // The owner is saved so the disconnect handler can eject this passenger if
                    // that owner leaves.
                    OtherPlayerId = RemoteCar.GetComponent<PhotonView>().ownerId;
                    // The viewID lets other clients find the same car among their PhotonViews in
                    // EnterExitRPCother.
                    return RemoteCar.GetComponent<PhotonView>().viewID;
                }
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Looks for the car with view ID VID among all PhotonViews. If VID is this object's own view
    /// it counts as the own car; otherwise the matching view becomes CarR. If nothing matches, CarR
    /// keeps its earlier value.
    /// </summary>
    [PunRPC]
    public void otherPlayerOnCar(int VID)
    {
        foreach (PhotonView current in GameObject.FindObjectsOfType(typeof(PhotonView)))
        {
            if (VID == GetComponent<PhotonView>().viewID)
            {
                IsMyCar = true;
            }
            else
            {
                if (current.viewID == VID)
                {
                    CarR = current.gameObject;
                    IsMyCar = false;
                }
            }
        }

        EnableForInterior(CarR);
        if (IsMyCar)
        {
            CharackterCamera.gameObject.SetActive(false);
            CameraMain.GetComponent<RCCCamManager>().cameraChangeCount = CameraTemp - 1;
            CameraMain.GetComponent<RCCCamManager>().ChangeCamera();
            CameraMain.SetActive(true);
            if (CameraMain.GetComponent<RCCCamManager>().cameraChangeCount == 3)
            {
                EnableForInterior();
            }
        }
        else if (GetComponent<PhotonView>().isMine)
        {
            CharackterCamera.gameObject.SetActive(false);
            CharacterController.GetComponent<CharacterInput>().InteriorCam.SetActive(true);
            CarR.GetComponent<ColorPickerTester>().EnableInterior(true);
            CarR.GetComponent<CarTexts>().inter.SetActive(true);
        }
        if (IsMyCar)
        {
                CharacterObj.GetComponent<Animator>().runtimeAnimatorController = DriverAnimations;
        }
        else
        {
                CharacterObj.GetComponent<Animator>().runtimeAnimatorController = InCarAnimations;
        }
        InCar = true;
    }

    /// <summary>
    /// Handler run on other clients. It repeats the toggle on this copy without camera or UI
    /// changes: in a car it ejects, otherwise it seats the character in the car whose view ID is
    /// VID. The search stops at the first decision.
    /// </summary>
    [PunRPC]
    public void EnterExitRPCother(int VID)
    {
        if (InCar)
        {
                CharacterController.transform.SetParent(null);
                DownInPlase();
                DesableForInterior();
                InCar = false;
        }
        else
        {
            foreach (PhotonView current in GameObject.FindObjectsOfType(typeof(PhotonView)))
            {
                if (VID == GetComponent<PhotonView>().viewID)
                {
                    IsMyCar = true;
                    Debug.Log("We Found Our CAR...   ");
                    break;
                }
                else
                {
                    if (current.viewID == VID)
                    {
                        CarR = current.gameObject;
                        Debug.Log("THIS IS NOT Our CAR,,,   " + current.gameObject);
                        IsMyCar = false;
                        break;
                    }
                }
            }

            // For an own-car match, KillOrStartEngine and canControl are set here in addition to
            // the same steps inside EnableForInterior.
            EnableForInterior(CarR);
            if (IsMyCar)
            {
                RCCCarController.KillOrStartEngine();
                RCCCarController.canControl = true;
            }
            if (IsMyCar)
            {
                CharacterObj.GetComponent<Animator>().runtimeAnimatorController = DriverAnimations;
            }
            else
            {
                CharacterObj.GetComponent<Animator>().runtimeAnimatorController = InCarAnimations;
            }
            InCar = true;
        }
    }

    /// <summary>
    /// Only logs the joining player's name.
    /// </summary>
    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        Debug.Log("OnPhotonPlayerConnected   "+player.name);
    }

    /*Delete Player When is Out Of Game*/
    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        // If this character is a passenger and the car's owner or the local player has left, the
        // owning client exits and broadcasts the exit, then clears OtherPlayerId.
        if (OtherPlayerId != -1)
        {
            if (InCar)
            {
                if (!IsMyCar)
                {
                    if (player.ID == OtherPlayerId || player.ID == PhotonNetwork.player.ID)
                    {
                        if (GetComponent<PhotonView>().isMine)
                        {
                            int idx = EnterExitRPC(PhotonNetwork.player.ID);
                            GetComponent<PhotonView>().RPC("EnterExitRPCother", PhotonTargets.OthersBuffered,idx);
                            OtherPlayerId = -1;
                            Debug.Log("Player Disconnected xmxmxmxxm" + player.name);
                        }
                    }
                }
            }
        }


        // When this object's owner leaves, frees the seat its character held as a passenger and
        // destroys the character.
        if (player.ID == GetComponent<PhotonView>().ownerId)
        {
            if (InCar && !IsMyCar)
                interiorScript.SetPlayerUp(CharIk);
            GetComponent<CarTexts>().inter.GetComponent<InteriorScript>().ReSet();
            Destroy(CharacterController);
            Debug.Log("Player Disconnected xmxmxmxxm" + player.name);
        }
    }
    /*Move a Little Player When get in or Out*/
    public void DownInPlase()
    {
        if (interiorScript == null)
        {
            interiorScript = GetComponent<CarTexts>().inter.GetComponent<InteriorScript>();
        }
        if (interiorScript.x == -1)
        {
            CharacterController.transform.position += -transform.right * 1.3f ;
            CharacterController.transform.position += Vector3.up * 2;
        }
        else if (interiorScript.x == 0 || interiorScript.x == 2)
        {
            CharacterController.transform.position += transform.right * 1.3f;
            CharacterController.transform.position += Vector3.up * 2;
        }
        else if (interiorScript.x == 1)
        {
            CharacterController.transform.position += -transform.right * 1.3f;
            CharacterController.transform.position += Vector3.up * 2;
        }
    }

    /// <summary>
    /// Fires the named trigger on the character's Animator.
    /// </summary>
    public void AnimatoinMoves(string Triger)
    {
        CharacterObj.GetComponent<Animator>().SetTrigger(Triger);
    }

    /// <summary>
    /// Sets the setDown flag in the walking controller's state; buttons 3 and 4 pass true and
    /// false.
    /// </summary>
    public void AnimatoinMovesx(bool Triger)
    {
        CharacterController.GetComponent<UserControlThirdPerson>().state.setDown = Triger;
    }

    /// <summary>
    /// Sets the interior orbit camera's world rotation to zero on all axes.
    /// </summary>
    public void InetFaceCamera()
    {
        var orbitCamera = CharacterController.GetComponent<CharacterInput>().InteriorCam.GetComponent<UltimateOrbitCamera>();
        orbitCamera.transform.rotation = Quaternion.Euler(0f, 0, 0);
    }
}
