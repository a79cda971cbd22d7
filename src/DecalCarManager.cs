/*
 * Sets up a car's runtime decal projectors and stores their layout. Awake spawns the CarDecals
 * prefab under the chassis and aims it at the body mesh. Start waits, finds that clone, gives it
 * the colour picker's decal picker and calls LoadDecals. LoadDecals and SaveDecals match the
 * updater's projectors by position to a list of Decalsserialization records stored under the car
 * name plus "Decal"; in the Online scene a remote car's list comes from its controller's
 * DecalsDeta string. The bumper toggles hide or show the FT and RT children with their text
 * holders and record 2 or 4, codes that LoadFrontBump and LoadRearBump read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Edelweiss.DecalSystem.Example;
using DecalSaveLoad;
using UnityEngine.SceneManagement;

public class DecalCarManager : MonoBehaviour
{
    public int WindowsMaterialNumber;
    /// <summary>
    /// Start overwrites this with the updater found on the chassis child "CarDecals(Clone)", so the
    /// forwarding methods and LoadDecals/SaveDecals act on that instance.
    /// </summary>
    public RuntimeDecalsUpdater DecalRunTime;
    ColorPickerTester CarDeta;

    /// <summary>
    /// One instance is reused for every load and save of the decal list.
    /// </summary>
    private DecalSaveLoad.DecalSaveData DecalsSerilaize = new DecalSaveLoad.DecalSaveData();
    /// <summary>
    /// Holds one record per projector, in projector order; each load replaces it and each save
    /// refills it in place.
    /// </summary>
    private List<Decalsserialization> DecalsList = new List<Decalsserialization>();
    /// <summary>
    /// Index of the next record while LoadDecals walks the projectors; reset to 0 at the start of
    /// each load.
    /// </summary>
    int count;
    /// <summary>
    /// Current visibility of FT: DesableFT flips it and LoadFrontBump(2) clears it.
    /// </summary>
    bool frontBumperOn = true;
    bool rearBumperOn = true;
    /// <summary>
    /// Awake looks up FT and RT only when this is true, so the bumper methods need it set.
    /// </summary>
    public bool IsDeBumber;
    
    private GameObject DecalObj;
    [HideInInspector]
    public GameObject FT;
    [HideInInspector]
    public GameObject RT;
    [HideInInspector]
    public GameObject XT;
    [HideInInspector]
    public float FrontBumper;
    [HideInInspector]
    public float RearBumper;
    
    void Awake()
    {
        // Outside the Online scene the car's voice recorder and speaker components are removed.
        if (SceneManager.GetActiveScene().name!= "Online")
        {
            Destroy(GetComponent<PhotonVoiceRecorder>());
            Destroy(GetComponent<PhotonVoiceSpeaker>());
        }
        
        CarDeta = GetComponent<ColorPickerTester>();

        if(IsDeBumber)
        {
            // FindChild searches only the direct children of the body, so FT and RT must sit right
            // under it.
            FT = CarDeta.CarBody.transform.FindChild("FT").gameObject;
            RT = CarDeta.CarBody.transform.FindChild("RT").gameObject;
        }
        // Spawned at Vector3.one in world space, then parented and zeroed, so it ends at the
        // chassis origin whatever the prefab stored.
        DecalObj = Instantiate(Resources.Load("CarDecals"), Vector3.one, Quaternion.identity) as GameObject;
        DecalObj.transform.parent = GetComponent<RCCCarControllerV2>().chassis.transform;
        DecalObj.transform.localPosition = new Vector3(0, 0, 0);
        DecalObj.transform.localRotation = Quaternion.identity;
        
        // Slot 0 of the updater's affected mesh filters becomes the body mesh, so that slot must
        // exist in the prefab's array.
        DecalObj.GetComponent<RuntimeDecalsUpdater>().m_AffectedMeshFilters[0] = GetComponent<ColorPickerTester>().CarBodyMehs.GetComponent<MeshFilter>();
    }

    /// <summary>
    /// Each call flips the front bumper; the grandparent of FrontCarCharAR is hidden or shown with
    /// FT, and FrontBumper records 2 for hidden or 4 for shown.
    /// </summary>
    public void DesableFT()
    {
        if(frontBumperOn)
        {
            FT.SetActive(false);
            frontBumperOn = false;
            GetComponent<CarTexts>().FrontCarCharAR.transform.parent.transform.parent.gameObject.SetActive(false);
            FrontBumper = 2;
        }
        else
        {
            FT.SetActive(true);
            frontBumperOn = true;
            GetComponent<CarTexts>().FrontCarCharAR.transform.parent.transform.parent.gameObject.SetActive(true);
            FrontBumper = 4;
        }
    }

    /// <summary>
    /// Same toggle for the rear: RT, the grandparent of rearCarCharAR, rearBumperOn and RearBumper.
    /// </summary>
    public void DesableRT()
    {
        if (rearBumperOn)
        {
            RT.SetActive(false);
            rearBumperOn = false;
            GetComponent<CarTexts>().rearCarCharAR.transform.parent.transform.parent.gameObject.SetActive(false);
            RearBumper = 2;
        }
        else
        {
            RT.SetActive(true);
            rearBumperOn = true;
            GetComponent<CarTexts>().rearCarCharAR.transform.parent.transform.parent.gameObject.SetActive(true);
            RearBumper = 4;
        }
    }

    /// <summary>
    /// In Online the decal object's local transform is zeroed again after one second; the updater
    /// is then found through the name Unity gives the Awake instance.
    /// </summary>
    IEnumerator Start()
    {
        if (Application.loadedLevelName == "Online")
        {
            yield return new WaitForSeconds(1);
            DecalObj.transform.localPosition = new Vector3(0, 0, 0);
            DecalObj.transform.localRotation = Quaternion.identity;
        }

        DecalRunTime = GetComponent<RCCCarControllerV2>().chassis.transform.Find("CarDecals(Clone)").gameObject.GetComponent<RuntimeDecalsUpdater>();
        DecalRunTime.decalPicker = GetComponent<ColorPickerTester>().decalPicker;
        yield return new WaitForSeconds(0.1f);
        LoadDecals();
    }

    /// <summary>
    /// Applies a stored code: 2 hides FT and its text holder and clears frontBumperOn, 4 shows
    /// them, and any other value, such as 0, changes nothing.
    /// </summary>
    public void LoadFrontBump(float bum)
    {
      if (bum == 2)
        {
            
            FT.SetActive(false);
            GetComponent<CarTexts>().FrontCarCharAR.transform.parent.transform.parent.gameObject.SetActive(false);
            frontBumperOn = false;
        }
        else if(bum == 4)
      {
            FT.SetActive(true);
            GetComponent<CarTexts>().FrontCarCharAR.transform.parent.transform.parent.gameObject.SetActive(true);
            
        }
    }

    public void LoadRearBump(float bum)
    {
        if (bum == 2)
        {
           
            RT.SetActive(false);
            GetComponent<CarTexts>().rearCarCharAR.transform.parent.transform.parent.gameObject.SetActive(false);
            rearBumperOn = false;
        }
        else if(bum == 4)
        {
            RT.SetActive(true);
            GetComponent<CarTexts>().rearCarCharAR.transform.parent.transform.parent.gameObject.SetActive(true);
        }
    }

     /// <summary>
     /// The local player's car, or any car outside Online, reads the entry stored under CarName +
     /// "Decal". A remote car in Online parses its controller's DecalsDeta instead, passing true.
     /// Projectors are filled in order from record 0. Example: 3 records and 5 projectors set
     /// projectors 0 to 2 only, and the last two keep their state; extra records are ignored.
     /// </summary>
     public void LoadDecals()
    {

        // The list can be null after an earlier load, hence the null-conditional.
        DecalsList?.Clear();
        count = 0;

        if (Application.loadedLevelName ==  "Online")
        {
            if (GetComponent<PhotonView>().isMine)
            {
                DecalsList = DecalsSerilaize.DeSerializeDecals(CarDeta.CarName + "Decal", false);
            }
            else
            {
                DecalsList = DecalsSerilaize.DeSerializeDecals(GetComponent<RCCCarControllerV2>().DecalsDeta, true);
            }

        }
        else
        {
            DecalsList = DecalsSerilaize.DeSerializeDecals(CarDeta.CarName + "Decal", false);
        }

        

        // A null result leaves every projector as it was.
        if (DecalsList != null)
        {
            foreach (DS_DecalProjector DS in DecalRunTime.a_Projector)
            {
                if (count < DecalsList.Count)
                {
                    DS.transform.localPosition = DecalsList[count].DecalPos;
                    DS.transform.localRotation = DecalsList[count].DecalRot;
                    DS.transform.localScale = DecalsList[count].DecalScale;
                    // The colour is stored as a hex string and turned back into a Color here.
                    DS.vertexColor = MenuDecalManagers.Hex2RGB(DecalsList[count].DecalColor);
                    DS.uv1RectangleIndex = DecalsList[count].DecalImage;
                    DecalRunTime.UpdateProjector(DS);

                    // In the 1_gameUi scene the menu's sticker slot with the same index also gets
                    // the image index.
                    if (Application.loadedLevelName == "1_gameUi")
                    {
                        Camera.main.GetComponent<MenuDecalManagers>().InetDecalStecersMenu(count,DecalsList[count].DecalImage);
                    }

                    count++;

                }

            }
        }
    }

    /// <summary>
    /// Writes one record per projector in the updater's order, so LoadDecals puts each back on the
    /// same projector, and stores them under the key the local load reads.
    /// </summary>
    public void SaveDecals()
    {
        if (DecalsList == null)
        {
            DecalsList = new List<Decalsserialization>();
        }
        else
        {
            DecalsList.Clear();
        }

        foreach (DS_DecalProjector DS in DecalRunTime.a_Projector)
        {
            DecalsList.Add(new Decalsserialization(DS.transform.localPosition, DS.transform.localRotation, DS.transform.localScale, MenuDecalManagers.ColorToHex(DS.vertexColor), DS.uv1RectangleIndex));
        }

        DecalsSerilaize.serializeDecalS(CarDeta.CarName + "Decal", DecalsList);


    }
    /// <summary>
    /// This method and the ones below pass straight to the updater found in Start.
    /// </summary>
    public void RemoveDecals(int value)
    {
        DecalRunTime.RemoveDecals(value);
    }

    public void StartDecal(bool StartD)
    {
        DecalRunTime.xmx = StartD;
    }


    public void FlipX()
    {
        DecalRunTime.FlipDecalX();
    }

    public void FlipY()
    {
        DecalRunTime.FlipDecalY();
    }

    public void RotateDecals(float value)
    {
        DecalRunTime.RotateDecals(value);
    }
    public void editMode()
    {
        DecalRunTime.editMode();
    }

    public void StopEditMode()
    {
        DecalRunTime.StopEditMode();
    }

    public void EnableMove()
    {
        DecalRunTime.EnableMove();
    }
}
