// Stand-in for Realistic Car Controller V2 cameras and car spawner (RCCCarCamera, RCCCamManager, RCCCarChange).
using ThirdPersonCamera;
using UnityEngine;
using UnityEngine.SceneManagement;

// Chase camera: follows playerCar from behind, easing height and heading.
public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 6, height = 2, heightDamping = 2, rotationDamping = 3;

    void LateUpdate()
    {
        if (!playerCar) return;
        float yaw = Mathf.LerpAngle(transform.eulerAngles.y, playerCar.eulerAngles.y, rotationDamping * Time.deltaTime);
        float y = Mathf.Lerp(transform.position.y, playerCar.position.y + height, heightDamping * Time.deltaTime);
        Vector3 p = playerCar.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance;
        transform.position = new Vector3(p.x, y, p.z);
        transform.LookAt(playerCar);
    }
}

// Camera modes 0..5: mode 3 sits at wheelCamera (the interior view), the others chase the car.
public class RCCCamManager : MonoBehaviour
{
    public CameraController characterCamera;
    public GameObject wheelCamera;
    public int cameraChangeCount;

    public void ChangeCamera()
    {
        if (++cameraChangeCount > 5) cameraChangeCount = 0;
        GetComponent<RCCCarCamera>().enabled = cameraChangeCount != 3;
    }

    void LateUpdate()
    {
        if (cameraChangeCount != 3) return;
        transform.position = wheelCamera.transform.position;
        transform.rotation = wheelCamera.transform.rotation;
    }
}

// Spawns the saved car (PlayerPrefs "CurrntCar" in the garage's MainMenuScript.CarRes order) into instance, in
// the Online scene as this client's network car once in a room; hands it the scene's in/out-of-car buttons
// and points the chase camera at it.
public class RCCCarChange : MonoBehaviour
{
    public static readonly string[] Cars = "AB_Chevy_Caprice_14_WFL,Nissan_350z_O_WFL,Victraf,Toyota_Hilux_Double_WFL,AB_Chevy_Tahoe_15_WFL,Yukon_08_WFL,AB_Hilux_16'_WFL,Accent,RGH_Lumina_SS_WFL,AB_Ford_F150_15_WFL,Toyota_Camry_WFL,AB_Toyota_Land_Cruiser_16_WFL,AB_SkyLineGTR2000_WFL,AB_Hyundai_Sonata_15_WFL,AB_Land_Cruiser_PickUp_WFL,AB_Cadillac_Escalde_13_WFL,AB_GMC_Bhbhane_WFL,AB_Nissan_280Z_WFL,Nissan_Patrol_08_WFL,AB_GMC_Yukon_15_WFL,AB_Toyota_Land_Cruiser_70_WFL,AB_Nissan_DDsn_WFL,AB_Jeep_Grand_Cherokee_15_WFL,AB_Mercedes_G_Class_WFL,AB_Lexus_LX570_16,Nissan_DDsn_Single_WFL,Toyota_LC_Standard_WFL,Chevy_Cruze,AB_GMC_Sierra_13,Nissan_Patrol_14,Toyota_Corolla_13,boznemer,dodgechallenger,ford_taurus,Kia_Optima_15_WFL,Toyota_Yaris_WFL,Nissan_Sunny_11_WFL,Hyundai_Elantra_WFL,GMC_Sierra_15_Single_WFL,Honda_Accord_9,GTR_71_25K,KIA_Cadenza_14,Dodge_Charger_15,Toyota_Camry_11_WFL,Toyota_Sequoia_WFL,AB_Hyundai_Genesis_WFL,AB_Nissan_Patrol_gr_y60_WFL,AB_Toyota_Avalon,AB_Range_land_Rover_WFL,Toyota_FJ_Crusier_16_WFL,AB_Nissan_VTC,Maybach_Edited,Dodge_Ram_Edited,Camry_2005_Edited,chev_selv_edited,chev_camaro_2015_edited,Ford_Mustang_GT_Edited,CHE_Imapala_Edited,Chrysler2012_Edited,Rolls_Royce_Edited,Toyota_Hillux_11_WFL,h3MedBack,H3_Peakup,Lexus_IS350_FSport_Exterior,toyota_gt86,Kia_Cadenza_17_WFL,Camry2002,TOYOTA HIACE,Porsche_Cayman_GT4_Edited_5.3_Scale,Nissan_GTR_Edited_120_Scale,Dodge_Charger_SRT8_Edited_4.5_scale,Lamborghini_Aventador_Edited_1.2_scale,Ferrari_599GTO_46_Scale,BMW_M5_F10_Edited_4.5_Scale,Truck_Edited_1.3_Scale".Split(',');
    public GameObject instance, CharButtonEvnet;
    public RCCCarControllerV2.Buttons UIButtons = new RCCCarControllerV2.Buttons();

    void Update()
    {
        bool online = SceneManager.GetActiveScene().name == "Online";
        if (instance || online && !PhotonNetwork.inRoom) return;
        string car = "MyCars/" + Cars[PlayerPrefs.GetInt("CurrntCar")];
        instance = online ? PhotonNetwork.Instantiate(car, Vector3.zero, Quaternion.identity, 0) : (GameObject)Instantiate(Resources.Load(car));
        instance.GetComponent<RCCCarControllerV2>().UIButtons = UIButtons;
        GetComponent<RCCCarCamera>().playerCar = instance.transform;
    }
}
