/*
 * Builds and customizes a car's four wheels, tire and brake-disk textures, rim and window
 * materials and, outside the scene named "1_gameUi", a cockpit interior, all on top of the
 * RCCCarControllerV2 on the same object. Awake creates a "wheelsch" holder with a TireSizeC under
 * each wheel transform and records the colliders in front-left, front-right, rear-left, rear-right
 * order; every later method indexes its lists 0 to 3 in that order. The size handlers apply a
 * value to the front pair, the rear pair or both, according to ChangeType. They then rebuild the
 * wheels with CreateWheel and reattach the shared materials. serializWheelsDeta saves the setup
 * under the car name plus "Wheels". Start restores it through DeserializWheels after a short delay
 * and, outside "1_gameUi", adds wheel LODs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
 
public class CarTexts : MonoBehaviour {
	public Text FrontText;
	public Text RearText;

	public Text rearCarNumberAR;
	public Text rearCarNumberEN;
	public Text rearCarCharAR;
	public Text rearCarCharEN;
	public Text FrontCarNumberAR;
	public Text FrontCarNumberEN;
	public Text FrontCarCharAR;
	public Text FrontCarCharEN;

	/// <summary>
	/// Supplies the wheel colliders and transforms, the chassis and the interior gauge slots this
	/// component wires up.
	/// </summary>
	private RCCCarControllerV2 rCCCarController;
	private GameObject[] Oldrims;
	public RimsManagers rimsManagers;
	/// <summary>
	/// Paths under Resources; only entry 0 is read, as the starting rim model for every wheel.
	/// </summary>
	private string[] RimsResorces;
	/// <summary>
	/// Counts wheels while Awake builds their holders; the values 1 and 3 mark the right-side
	/// wheels.
	/// </summary>
	private int wheelPlace;
	/// <summary>
	/// The same object both writes the wheel setup and reads it back.
	/// </summary>
	private DecalSaveLoad.DecalSaveData WheelsSaveData = new DecalSaveLoad.DecalSaveData();
	public List<GameObject> Wheels=new List<GameObject>();
	public List<GameObject> WheelsColliders=new List<GameObject>();
	/// <summary>
	/// One per wheel, in the same order as Wheels and WheelsColliders; entries 0 and 2 stand for
	/// the front and rear axle when saving and when setting collider radii.
	/// </summary>
	public List<TireSizeC> TireSizex=new List<TireSizeC>();
	[HideInInspector]
	public int WheelsType = 6;

	private ColorPickerTester CarDeta;
	[HideInInspector]
	public Material WindowsColorInstance;
	/// <summary>
	/// Counts the materials skipped before the window slot in GlassColor; as a field, its value
	/// carries over between calls.
	/// </summary>
	private int MatNum;

	[HideInInspector]
	public int CurrentInterior;
	public GameObject inter;
	public Renderer[] meshx;
	public Renderer[] meshxx;
	public LODGroup group;

	[HideInInspector]
	public int ChangeType;
	/// <summary>
	/// Cached tire renderers, rebuilt whenever the list is empty or its first or fourth entry has
	/// been destroyed; Unity's overloaded null check treats a destroyed renderer as null.
	/// </summary>
	public List<MeshRenderer> SlidTire = new List<MeshRenderer>();
	public List<MeshRenderer> Disks = new List<MeshRenderer>();
	public List<MeshRenderer> RimMesh = new List<MeshRenderer>();
	private Material TireMaterial;
	private Material DiskMaterial;
	[HideInInspector]
	public Material RimMaterial;
	private string[] TireTexture;
	private string[] DisksTexture;
	/// <summary>
	/// Index into TireTexture; it wraps to 0 past the last entry and is clamped on load.
	/// </summary>
	private int TireTextuerCount;
	private int DiskTextureCount;

	/// <summary>
	/// Builds a new glossy Standard material in the given colour and puts it in the slot whose
	/// material is named "GeneralWindows (Instance)" on the window body. Every non-window material
	/// before that slot raises MatNum, so a window at slot 2 is reached with MatNum 2. On the way,
	/// the rear-light slot's instance replaces CarDeta.RearLightMat, so later edits reach the
	/// material actually rendered.
	/// </summary>
	public void GlassColor(Color Gcolor){
		WindowsColorInstance = new Material (Shader.Find ("Standard"));
		WindowsColorInstance.color = Gcolor;
		WindowsColorInstance.SetFloat ("_Glossiness", 1.0f);
		CarDeta = GetComponent<ColorPickerTester> ();
		MeshRenderer rend = CarDeta.CarWindwosBody.GetComponent <MeshRenderer>();
		Material[] newMaterials = rend.materials;
		foreach (Material mat in rend.materials) {
			if (mat.name == "GeneralWindows (Instance)") {
				rend.materials [MatNum] = WindowsColorInstance;
				// Renderer.materials returns a copy of the array, so the slot is set in
				// newMaterials and the whole array is assigned back.
				newMaterials [MatNum] = WindowsColorInstance;
				rend.materials = newMaterials;
			} else {
				if (mat.name == CarDeta.RearLightMat.name + " (Instance)") {
					CarDeta.RearLightMat = mat;
				}
				MatNum++;
			}
		} 
	}

	void Awake () {
		// Runs first so WindowsColorInstance exists before DeserializWheels sets a saved glass
		// colour on it.
		GlassColor (Color.black);
		// One rim material shared by every rim renderer through RimMaterials, so changing its
		// colour recolours all four rims.
		RimMaterial = new Material (Shader.Find ("Standard"));
		RimMaterial.SetFloat ("_Metallic", 0.7f);
		RimMaterial.SetFloat ("_Glossiness", 0.4f);
		RimMaterial.color = Color.gray;


		DiskMaterial = new Material (Shader.Find ("Legacy Shaders/Transparent/Diffuse"));
		TireMaterial = new Material (Shader.Find ("Standard"));
		ChangeType = 0;
		RimsResorces = new string[] {"RedyRim/Rim_1","RedyRim/Rim_2","RedyRim/Rim_3","RedyRim/Rim_4","RedyRim/Rim_5","RedyRim/Rim_6","RedyRim/Rim_7" ,
			"RedyRim/Rim_8","RedyRim/Rim_9","RedyRim/Rim_10","RedyRim/Rim_11","RedyRim/Rim_12","RedyRim/Rim_13","RedyRim/Rim_14","RedyRim/Rim_15",
			"RedyRim/Rim_16","RedyRim/Rim_17","RedyRim/Rim_18","RedyRim/Rim_19","RedyRim/Rim_20","RedyRim/Rim_21"
		};

		TireTexture = new string[]{ "TireAndDisk/Tire_1", "TireAndDisk/Tire_2","TireAndDisk/Tire_3","TireAndDisk/Tire_4","TireAndDisk/Tire_5","TireAndDisk/Tire_6","TireAndDisk/Tire_7"
			,"TireAndDisk/Tire_8","TireAndDisk/Tire_9","TireAndDisk/Tire_10"};

		DisksTexture = new string[]{ "TireAndDisk/brake_1", "TireAndDisk/brake_2","TireAndDisk/brake_3","TireAndDisk/brake_4","TireAndDisk/brake_5","TireAndDisk/brake_6","TireAndDisk/brake_7"
			,"TireAndDisk/brake_8"}; 
		

		rCCCarController = GetComponent<RCCCarControllerV2> ();
		// The tag search covers the whole scene, not just this car; every object tagged "wheelsx"
		// is destroyed.
		Oldrims = GameObject.FindGameObjectsWithTag ("wheelsx");
		foreach (GameObject clear in Oldrims) {
			Destroy (clear);
		}
		WheelsColliders.Add (rCCCarController.FrontLeftWheelCollider.gameObject);
		WheelsColliders.Add (rCCCarController.FrontRightWheelCollider.gameObject);
		WheelsColliders.Add (rCCCarController.RearLeftWheelCollider.gameObject);
		WheelsColliders.Add (rCCCarController.RearRightWheelCollider.gameObject);

		Wheels.Add (rCCCarController.FrontLeftWheelTransform.gameObject);
		Wheels.Add (rCCCarController.FrontRightWheelTransform.gameObject);
		Wheels.Add (rCCCarController.RearLeftWheelTransform.gameObject);
		Wheels.Add (rCCCarController.RearRightWheelTransform.gameObject);

		// Each wheel gets a "wheelsch" child at its origin that holds a TireSizeC building the
		// visible wheel from rim model 0.
		foreach (GameObject wheel in Wheels) {
			GameObject Wchform= new GameObject ("wheelsch");
			Wchform.transform.parent = wheel.transform;
			Wchform.transform.localPosition = new Vector3 (0, 0, 0);
			Wchform.transform.localRotation = new Quaternion (0, 0, 0, 0);
			// The front-right and rear-right holders get a different local rotation from the left
			// ones.
			if (wheelPlace == 1 || wheelPlace == 3) {
				Wchform.transform.localRotation = new Quaternion (0, 180, 0, 0);
			}
			Wchform.AddComponent<TireSizeC> ();
			// Added in loop order, so TireSizex[i] always matches Wheels[i] and
			// WheelsColliders[i].
			TireSizex.Add (Wchform.GetComponent<TireSizeC> ());
			(Wchform.GetComponent<TireSizeC> ()).rimModel = Resources.Load (RimsResorces [0]) as GameObject;
			(Wchform.GetComponent<TireSizeC> ()).CreateWheel ();
			wheelPlace++;
		}
		// The rim manager sits on the parent of the front-left wheel transform.
		rimsManagers=Wheels[0].transform.parent.gameObject.AddComponent<RimsManagers>();
		if (SceneManager.GetActiveScene ().name != "1_gameUi") {
			// The prefab path is "Interiors/Interior00" plus the saved number, so 3 gives
			// "Interior003" and 12 gives "Interior0012".
			inter = Instantiate (Resources.Load ("Interiors/Interior00"+PlayerPrefs.GetInt ("CurrentInterior", 0))) as GameObject;
			inter.transform.parent = rCCCarController.chassis.transform;
			inter.transform.localPosition = new Vector3 (0, 0, 0);
			inter.SetActive (false);
			if (rCCCarController.IsMinex) {
				// Only a car with IsMinex set points the main camera's wheel view at the interior
				// camera position.
				Camera.main.GetComponent<RCCCamManager>().wheelCamera = inter.GetComponent<InteriorScript> ().CameraPos;
			}
			// The camera anchor moves under the car root, out of the inactive interior; the
			// steering wheel, speed and RPM needles stay inside it.
			inter.GetComponent<InteriorScript> ().CameraPos.transform.parent = rCCCarController.transform;
			rCCCarController.SteeringWheel = inter.GetComponent<InteriorScript> ().Steer.transform;
			rCCCarController.SpeedNCar = inter.GetComponent<InteriorScript> ().Speed.transform;
			rCCCarController.RbmNCar = inter.GetComponent<InteriorScript> ().RPM.transform;
		}
	}


	/// <summary>
	/// The left collider gets value and the right one Mathf.Abs(value), so a negative value mirrors
	/// the pair: -0.85 puts them at x = -0.85 and 0.85. A positive value puts both at the same x.
	/// With ChangeType 0, both axles get the same track.
	/// </summary>
	public void SwapWheelsFront(float value){
		if (ChangeType == 0) {
			WheelsColliders [0].transform.localPosition = new Vector3 (value, WheelsColliders [0].transform.localPosition.y, WheelsColliders [0].transform.localPosition.z); 
			WheelsColliders [1].transform.localPosition = new Vector3 (Mathf.Abs (value), WheelsColliders [1].transform.localPosition.y, WheelsColliders [1].transform.localPosition.z);
			WheelsColliders [2].transform.localPosition = new Vector3 (value, WheelsColliders [2].transform.localPosition.y, WheelsColliders [2].transform.localPosition.z); 
			WheelsColliders [3].transform.localPosition = new Vector3 (Mathf.Abs (value), WheelsColliders [3].transform.localPosition.y, WheelsColliders [3].transform.localPosition.z);
			rCCCarController.UpdateWheels ();
		} else if (ChangeType == 1) {
			WheelsColliders [0].transform.localPosition = new Vector3 (value, WheelsColliders [0].transform.localPosition.y, WheelsColliders [0].transform.localPosition.z); 
			WheelsColliders [1].transform.localPosition = new Vector3 (Mathf.Abs (value), WheelsColliders [1].transform.localPosition.y, WheelsColliders [1].transform.localPosition.z);
			rCCCarController.UpdateWheels ();
		} else if (ChangeType == 2) {
			WheelsColliders [2].transform.localPosition = new Vector3 (value, WheelsColliders [2].transform.localPosition.y, WheelsColliders [2].transform.localPosition.z); 
			WheelsColliders [3].transform.localPosition = new Vector3 (Mathf.Abs (value), WheelsColliders [3].transform.localPosition.y, WheelsColliders [3].transform.localPosition.z);
			rCCCarController.UpdateWheels ();
		}
	}
	/// <summary>
	/// Moves only the rear pair, whatever ChangeType holds.
	/// </summary>
	public void SwapWheelsRear(float value){
		WheelsColliders [2].transform.localPosition = new Vector3(value, WheelsColliders[2].transform.localPosition.y, WheelsColliders[2].transform.localPosition.z); 
		WheelsColliders [3].transform.localPosition = new Vector3(Mathf.Abs(value), WheelsColliders[3].transform.localPosition.y, WheelsColliders[3].transform.localPosition.z);
		rCCCarController.UpdateWheels ();
	}

	/// <summary>
	/// Runs as a coroutine: after 0.1 s it attaches the rim material and restores the saved wheels.
	/// Then, outside "1_gameUi", it waits another second and adds the LODs.
	/// </summary>
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		RimMaterials ();
		DeserializWheels ();
		if (Application.loadedLevelName != "1_gameUi") {
			yield return new WaitForSeconds(1.0f);
			// Each wheel gets a low-poly copy and a two-level LODGroup. The detailed "wheelsch"
			// renderers show while the wheel covers more than about 0.0033 of screen height. The
			// low-poly one shows down to about 0.0020, and below that the wheel is culled.
			foreach (GameObject wheel in Wheels) {
				var WheelLOD = Instantiate (Resources.Load ("RedyRim/low_poly_wheel"), Vector3.zero, Quaternion.identity) as GameObject;
				WheelLOD.transform.parent = wheel.transform;
				WheelLOD.transform.localPosition = new Vector3 (0, 0, 0);
				WheelLOD.transform.localRotation = new Quaternion (0, 0, 0, 0);
				wheel.AddComponent<LODGroup> ();
				group = wheel.GetComponent<LODGroup> ();
				LOD[] lods = new LOD[2];
				meshx = wheel.transform.Find ("wheelsch").gameObject.GetComponentsInChildren<Renderer> ();
				lods [0] = new LOD (0.003322259f, meshx);
				meshxx = new Renderer[1];
				// Found by the name Instantiate gives the copy, with the "(Clone)" suffix.
				meshxx [0] = wheel.transform.Find ("low_poly_wheel(Clone)").gameObject.GetComponent<Renderer> ();
				lods [1] = new LOD (0.001996008f, meshxx);
				group.SetLODs (lods);
				group.RecalculateBounds ();
			}
			// Runs after DeserializWheels, so each collider gets the restored WheelsType and not
			// the default.
			foreach (WheelCollider wheel in GetComponent<RCCCarControllerV2>().allWheelColliders) {
				StartCoroutine ( wheel.gameObject.GetComponent<RCCWheelCollider>().values( WheelsType));
			}
		}
	}
	/// <summary>
	/// The slider value is truncated to an int, so 215.7 becomes 215. Unlike RimsSize and TireSize,
	/// the collider radius is left unchanged here.
	/// </summary>
	public void WheelsWidth(float value){
		if (ChangeType == 0) {
			TireSizex [0].width = (int)value;
			TireSizex [1].width = (int)value;
			TireSizex [2].width = (int)value;
			TireSizex [3].width = (int)value;
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			// CreateWheel can leave the cached renderers destroyed; these calls then reattach the
			// shared tire, disk and rim materials.
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		} else if (ChangeType == 1) {
			TireSizex [0].width = (int)value;
			TireSizex [1].width = (int)value;
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		} else if (ChangeType == 2) {
			TireSizex [2].width = (int)value;
			TireSizex [3].width = (int)value;
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		}
	}
	/// <summary>
	/// Sets the rim size on the selected pair and rebuilds those wheels. Each collider radius is
	/// read from radiusOfTire only after CreateWheel has run with the new size; the front pair
	/// takes entry 0's value and the rear pair entry 2's.
	/// </summary>
	public void RimsSize(float value){
		if (ChangeType == 0) {
			TireSizex [0].rimsize = (int)value;
			TireSizex [1].rimsize = (int)value;
			TireSizex [2].rimsize = (int)value;
			TireSizex [3].rimsize = (int)value;
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			WheelsColliders [0].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			WheelsColliders [1].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			WheelsColliders [2].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			WheelsColliders [3].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		} else if (ChangeType == 1) {
			TireSizex [0].rimsize = (int)value;
			TireSizex [1].rimsize = (int)value;
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			WheelsColliders [0].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			WheelsColliders [1].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		} else if (ChangeType == 2) {
			TireSizex [2].rimsize = (int)value;
			TireSizex [3].rimsize = (int)value;
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			WheelsColliders [2].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			WheelsColliders [3].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		}
	}
	/// <summary>
	/// Same flow as RimsSize, but for the tire profile; the collider radii again come from entries
	/// 0 and 2 after the rebuild.
	/// </summary>
	public void TireSize(float value){
		if (ChangeType == 0) {
			TireSizex [0].profile = (int)value;
			TireSizex [1].profile = (int)value;
			TireSizex [2].profile = (int)value;
			TireSizex [3].profile = (int)value;
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			WheelsColliders [0].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			WheelsColliders [1].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			WheelsColliders [2].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			WheelsColliders [3].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		} else if (ChangeType == 1) {
			TireSizex [0].profile = (int)value;
			TireSizex [1].profile = (int)value;
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			WheelsColliders [0].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			WheelsColliders [1].GetComponent<WheelCollider> ().radius = TireSizex [0].radiusOfTire;
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		} else if (ChangeType == 2) {
			TireSizex [2].profile = (int)value;
			TireSizex [3].profile = (int)value;
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			WheelsColliders [2].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			WheelsColliders [3].GetComponent<WheelCollider> ().radius = TireSizex [2].radiusOfTire;
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
		}
	}

	/// <summary>
	/// Only the left-side collider x and the entry-0 and entry-2 sizes are stored. On load, the
	/// right side is rebuilt from them with Mathf.Abs and copies. Colours are stored as hex
	/// strings, and the key is the car name plus "Wheels".
	/// </summary>
	public void serializWheelsDeta(){
		DecalSaveLoad.Wheelserialization Wheelserialization = new DecalSaveLoad.Wheelserialization ();
		Wheelserialization.SwapWheelsFrontRear = new Vector2 (WheelsColliders [0].transform.localPosition.x, WheelsColliders [2].transform.localPosition.x);
		Wheelserialization.FrontRearWheelWidth = new Vector2 (TireSizex [0].width, TireSizex [2].width);
		Wheelserialization.FrontRearrimsize = new Vector2 (TireSizex [0].rimsize, TireSizex [2].rimsize);
		Wheelserialization.FrontRearprofile = new Vector2 (TireSizex [0].profile, TireSizex [2].profile);
		Wheelserialization.FrontRearWheelCollider = new Vector2 (WheelsColliders [0].GetComponent<WheelCollider> ().radius, WheelsColliders [2].GetComponent<WheelCollider> ().radius);
		string str = GetComponent<ColorPickerTester> ().CarName + "Wheels";
		// Holds the front rim number in x and the rear rim number in y.
		Wheelserialization.RimNunAndCamber = new Vector2 (rimsManagers.rimNum, rimsManagers.RearrimNum);
		Wheelserialization.WheelAndDiskTixture = new Vector2 (TireTextuerCount, DiskTextureCount);
		Wheelserialization.RimColor = HexRGB.ColorToHex (RimMaterial.color);
		Wheelserialization.GlassColor = HexRGB.ColorToHex (WindowsColorInstance.color);

		Wheelserialization.WheelsType = WheelsType;
		Wheelserialization.WheelsSmokeColor = GetComponent <RCCCarControllerV2> ().SmokeColorNumber;
		Wheelserialization.WheelCamber =GetComponent <RCCCarControllerV2> ().CamberValue;
		Wheelserialization.CarInteriorNumber = CurrentInterior;
		WheelsSaveData.serializeWheels (str, Wheelserialization);

	}
	/// <summary>
	/// Reads the local save under the car name plus "Wheels". In the "Online" scene, a car whose
	/// PhotonView is not owned locally reads the WheelsDeta string carried by its controller
	/// instead, with the second flag set. If nothing comes back, only rimsManagers.ChangeType is
	/// reset.
	/// </summary>
	public void DeserializWheels(){
		DecalSaveLoad.Wheelserialization Wheelserialization;
		string str = GetComponent<ColorPickerTester> ().CarName + "Wheels";
		Wheelserialization = WheelsSaveData.DeserializeWheels (str,false);

		if (Application.loadedLevelName == "Online") {
			if(GetComponent <PhotonView>().isMine){
				Wheelserialization = WheelsSaveData.DeserializeWheels (str,false);
			}else{
				str = GetComponent <RCCCarControllerV2> ().WheelsDeta;
				Wheelserialization = WheelsSaveData.DeserializeWheels (str,true);
			}
		}




		if (Wheelserialization != null) {
			WheelsColliders [0].transform.localPosition = new Vector3 (Wheelserialization.SwapWheelsFrontRear.x, WheelsColliders [0].transform.localPosition.y, WheelsColliders [0].transform.localPosition.z); 
			WheelsColliders [1].transform.localPosition = new Vector3 (Mathf.Abs (Wheelserialization.SwapWheelsFrontRear.x), WheelsColliders [1].transform.localPosition.y, WheelsColliders [1].transform.localPosition.z);
			WheelsColliders [2].transform.localPosition = new Vector3 (Wheelserialization.SwapWheelsFrontRear.y, WheelsColliders [2].transform.localPosition.y, WheelsColliders [2].transform.localPosition.z); 
			WheelsColliders [3].transform.localPosition = new Vector3 (Mathf.Abs (Wheelserialization.SwapWheelsFrontRear.y), WheelsColliders [3].transform.localPosition.y, WheelsColliders [3].transform.localPosition.z);
			rCCCarController.UpdateWheels ();


			// Sizes are set on all four wheels before any rebuild, so a single CreateWheel per
			// wheel uses them all.
			TireSizex [0].width = (int)Wheelserialization.FrontRearWheelWidth.x;
			TireSizex [1].width = (int)Wheelserialization.FrontRearWheelWidth.x;
			TireSizex [2].width = (int)Wheelserialization.FrontRearWheelWidth.y;
			TireSizex [3].width = (int)Wheelserialization.FrontRearWheelWidth.y;
			TireSizex [0].rimsize = (int)Wheelserialization.FrontRearrimsize.x;
			TireSizex [1].rimsize = (int)Wheelserialization.FrontRearrimsize.x;
			TireSizex [2].rimsize = (int)Wheelserialization.FrontRearrimsize.y;
			TireSizex [3].rimsize = (int)Wheelserialization.FrontRearrimsize.y;
			TireSizex [0].profile = (int)Wheelserialization.FrontRearprofile.x;
			TireSizex [1].profile = (int)Wheelserialization.FrontRearprofile.x;
			TireSizex [2].profile = (int)Wheelserialization.FrontRearprofile.y;
			TireSizex [3].profile = (int)Wheelserialization.FrontRearprofile.y;
			// ChangeType is switched to 1, then 2, so UpdateLoadedRims applies the front and then
			// the rear rim number.
			rimsManagers.rimNum = (int)Wheelserialization.RimNunAndCamber.x;
			rimsManagers.ChangeType = 1;
			rimsManagers.UpdateLoadedRims ();
			rimsManagers.RearrimNum = (int)Wheelserialization.RimNunAndCamber.y;
			rimsManagers.ChangeType = 2;
			rimsManagers.UpdateLoadedRims ();
			TireSizex [0].CreateWheel ();
			TireSizex [1].CreateWheel ();
			TireSizex [2].CreateWheel ();
			TireSizex [3].CreateWheel ();
			// Collider radii come straight from the save rather than from radiusOfTire.
			WheelsColliders [0].GetComponent<WheelCollider> ().radius = Wheelserialization.FrontRearWheelCollider.x;
			WheelsColliders [1].GetComponent<WheelCollider> ().radius = Wheelserialization.FrontRearWheelCollider.x;
			WheelsColliders [2].GetComponent<WheelCollider> ().radius = Wheelserialization.FrontRearWheelCollider.y;
			WheelsColliders [3].GetComponent<WheelCollider> ().radius = Wheelserialization.FrontRearWheelCollider.y;
			TireTextuerCount = (int)Wheelserialization.WheelAndDiskTixture.x;
			DiskTextureCount = (int)Wheelserialization.WheelAndDiskTixture.y;
			// Indices outside the lists fall back to 0: a saved tire index of 12 with 10 textures
			// becomes 0, and so does -1.
			if (TireTextuerCount < 0 || TireTextuerCount >= TireTexture.Length) {
				TireTextuerCount = 0;
			}
			if (DiskTextureCount < 0 || DiskTextureCount >= DisksTexture.Length) {
				DiskTextureCount = 0;
			}
			GetSlidUpdateForMat (false);
			GetDiskUpdateForMat (false);
			RimMaterials ();
			// RimMaterials has attached RimMaterial to every rim, so this one colour change
			// reaches all four.
			RimMaterial.color = MenuDecalManagers.Hex2RGB (Wheelserialization.RimColor);
			if (Wheelserialization.GlassColor != null) {
				WindowsColorInstance.color = MenuDecalManagers.Hex2RGB (Wheelserialization.GlassColor);
			}
			GetComponent <RCCCarControllerV2> ().SetSmokeColor (Wheelserialization.WheelsSmokeColor);
			GetComponent <RCCCarControllerV2> ().CamberWheelsValue(Wheelserialization.WheelCamber);
			WheelsType = Wheelserialization.WheelsType;
			if (SceneManager.GetActiveScene ().name == "1_gameUi") {
				// Only in the "1_gameUi" scene is the loaded wheel type pushed to the garage's
				// default-wheel button.
				GetComponent <ColorPickerTester>().Garage.SetDeffultWheelButton (Wheelserialization.WheelsType);
			}
		}
		// Left at 0 whether or not saved data was found.
		rimsManagers.ChangeType = 0;
	}
	/// <summary>
	/// Rebuilds the cache when needed, loading the current texture into one shared TireMaterial and
	/// giving it to every tire model, so one texture change updates all four. With iSnextOrLoad
	/// true, it then steps to the next texture, wrapping 9 to 0 with ten textures.
	/// </summary>
	public void GetSlidUpdateForMat(bool iSnextOrLoad){
		if (SlidTire.Count == 0|| SlidTire [0] == null || SlidTire [3] == null) {
			SlidTire.Clear ();
			TireMaterial.mainTexture = Resources.Load (TireTexture [TireTextuerCount]) as Texture2D;
			foreach (TireSizeC tire in TireSizex) {
				tire.model1.GetComponent<MeshRenderer> ().material = TireMaterial;
				SlidTire.Add (tire.model1.GetComponent<MeshRenderer> ());
			}
		}
		if (iSnextOrLoad) {
			TireTextuerCount = (TireTextuerCount<TireTexture.Length - 1)?TireTextuerCount + 1:0;
			TireMaterial.mainTexture = Resources.Load (TireTexture [TireTextuerCount]) as Texture2D;
		} 
	}
	/// <summary>
	/// Same flow for the "Disk" child of each rim, with one shared disk material; with eight
	/// textures, index 7 wraps to 0.
	/// </summary>
	public void GetDiskUpdateForMat(bool iSnextOrLoad){ 
		if (Disks.Count == 0|| Disks [0] == null || Disks [3] == null) {

			Disks.Clear ();
			DiskMaterial.mainTexture = Resources.Load (DisksTexture [DiskTextureCount]) as Texture2D;
			foreach (TireSizeC tire in TireSizex) {
				tire.rim.transform.Find ("Disk").GetComponent<MeshRenderer> ().material = DiskMaterial;
				Disks.Add (tire.rim.transform.Find ("Disk").GetComponent<MeshRenderer> ());
			}
		}
		if (iSnextOrLoad) {
			DiskTextureCount = (DiskTextureCount<DisksTexture.Length - 1)?DiskTextureCount + 1:0;
			DiskMaterial.mainTexture = Resources.Load (DisksTexture [DiskTextureCount]) as Texture2D;print(DiskTextureCount);
		} 
	}
	/// <summary>
	/// Attaches the shared RimMaterial to each rim only when the cache is empty or its first or
	/// fourth renderer is destroyed; otherwise it does nothing.
	/// </summary>
	public void RimMaterials(){
		if(RimMesh.Count == 0|| RimMesh [0] == null || RimMesh [3] == null){

			RimMesh.Clear ();
			foreach (TireSizeC tire in TireSizex) {
				tire.rim.GetComponent<MeshRenderer> ().material = RimMaterial;
				RimMesh.Add (tire.rim.GetComponent<MeshRenderer> ());
			}
		}
	}
}
