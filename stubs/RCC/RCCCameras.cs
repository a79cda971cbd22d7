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
        // The interior view shows the player's car interior (dashboard and driver); the other views hide it.
        RCCCarChange change = GetComponent<RCCCarChange>();
        if (change && change.instance) change.instance.GetComponent<CarTexts>().inter.SetActive(cameraChangeCount == 3);
    }

    void LateUpdate()
    {
        if (cameraChangeCount != 3) return;
        transform.position = wheelCamera.transform.position;
        transform.rotation = wheelCamera.transform.rotation;
    }
}

// Spawns the saved car (PlayerPrefs "CurrntCar", an index into Cars) into instance, in
// the Online scene as this client's network car once in a room; hands it the scene's in/out-of-car buttons
// and points the chase camera at it.
public class RCCCarChange : MonoBehaviour
{
    public string[] Cars; // resource paths of the cars, in the garage's order
    public GameObject instance, CharButtonEvnet;
    public RCCCarControllerV2.Buttons UIButtons = new RCCCarControllerV2.Buttons();

    void Update()
    {
        bool online = SceneManager.GetActiveScene().name == "Online";
        if (instance || online && !PhotonNetwork.inRoom) return;
        string car = Cars[PlayerPrefs.GetInt("CurrntCar")];
        instance = online ? PhotonNetwork.Instantiate(car, Vector3.zero, Quaternion.identity, 0) : (GameObject)Instantiate(Resources.Load(car));
        instance.GetComponent<RCCCarControllerV2>().UIButtons = UIButtons;
        GetComponent<RCCCarCamera>().playerCar = instance.transform;
    }
}
