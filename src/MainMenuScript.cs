/*
 * Drives a garage menu. Awake reads the saved car index from PlayerPrefs, instantiates that car
 * prefab from Resources at the spawn point and caches its RCCCarControllerV2, which the suspension
 * and light methods then change directly. Next, Backsx and FastSelectCar swap the car in
 * coroutines that destroy the old instance, load the new one and set up decals and bumper buttons
 * again. Panel navigation is done by coroutines that switch GameObjects on and off by an integer
 * code. Other methods save choices such as traffic type, weather and mode flags to PlayerPrefs,
 * and change lights, wheels, window text, plates, tire smoke and the interior view.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using ArabicSupport;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenuScript : MonoBehaviour {

	/// <summary>
	/// Input fields for the rear plate; TextOnLisens copies them onto both plates of the shown car.
	/// </summary>
	public Text TestDev,rearCarNumberAR,rearCarNumberEN,rearCarCharAR,rearCarCharEN;

	/// <summary>
	/// Resources paths of car prefabs; CurrntCar is an index into this array.
	/// </summary>
	public string[] CarRes;
	/// <summary>
	/// Resources paths of interior prefabs, indexed by CurrentInterior.
	/// </summary>
	private string[] CarInteriors;
	/// <summary>
	/// The car instance currently shown; it is replaced on each car switch and hidden while an
	/// interior is shown.
	/// </summary>
	[HideInInspector]
	public GameObject newVehicle;
	public GameObject Options,OptionsEn,MainMenu;
	public Slider DriftSlider;
	public GameObject MySpownPoint;
	/// <summary>
	/// Controller of newVehicle; it is reassigned after each instantiation so that suspension and
	/// light calls reach the current car.
	/// </summary>
	private RCCCarControllerV2 MyCarScript;
	public Toggle GearToggle;
	public HSVPicker decalPicker,GlassColorP;
	public Slider FrontSus,RearSus;
	public GameObject[] WheelsTypeButtons;
	public GameObject levelSelector,TextureSelextor;
	public AudioSource ComeCar,OutCar;
	/// <summary>
	/// Index into CarRes of the shown car, saved under CurrntCar each time it changes.
	/// </summary>
	public int CurrntCar;
	public GameObject CarEditor,NewMaps,editMenu,DriftMenu,wheelsChange,CarColrChange,wheelShabe,wheelsColor,BackTexture;
	public GameObject wheelsSus,RimsPaker,CarColorPaker,onlineOffLine,TextingMainMenu,TextWindowsPicker,LightColor;
	public GameObject DecalsMenu,DecalsMenu1,TextOnGlassMenu,LeasenMenu;
	public Text FrontWindows,RearWindows,IsBalonText;
	public Button NextB,BackB;
	/// <summary>
	/// Buffers in which TextOnWindows builds the fixed window text; it clears them after each use.
	/// </summary>
	string FT,RT;
	bool IsBalonBool;

	public GameObject FrontBumber,RearBumber;
	public GameObject[] TireSmokeButton;
	/// <summary>
	/// Index into CarInteriors; Awake loads it from PlayerPrefs and NextBackInt steps it with
	/// wrap-around.
	/// </summary>
	[HideInInspector]
	public int CurrentInterior=0;
	/// <summary>
	/// Reused by SetDeffultWheelButton as its running button index.
	/// </summary>
	int wheelsChosen=1;
	/// <summary>
	/// Interior shown in interior mode; it is destroyed on leaving, which WaitColliders checks.
	/// </summary>
	[HideInInspector]
	public GameObject InteriorObj;

	/// <summary>
	/// Blocks Next and Back for two seconds at startup, and disconnects voice if a Photon
	/// connection is open.
	/// </summary>
	void Start ()
	{
		StartCoroutine(ButtonsDis());
		DecalsMenu1.SetActive(false);
		if (PhotonNetwork.connected)
		{
			PhotonVoiceNetwork.Disconnect();
		}
	}


	
	public void CityAndDesert(int Mood){
		PlayerPrefs.SetInt ("TrafficType", Mood);
	}
	/// <summary>
	/// Slider callback that gives both front wheel colliders the same suspension distance;
	/// MyCarScript must already be set, which Awake does.
	/// </summary>
	public void SusFront(float SusV)
	{
		MyCarScript.FrontLeftWheelCollider.suspensionDistance =SusV;
		MyCarScript.FrontRightWheelCollider.suspensionDistance =SusV;
	}
	public void SusRear(float SusV)
	{
		MyCarScript.RearLeftWheelCollider.suspensionDistance =SusV;
		MyCarScript.RearRightWheelCollider.suspensionDistance =SusV;
	}
	/// <summary>
	/// Turns off window painting and resets both window texts to white.
	/// </summary>
	public void WightText()
	{
		newVehicle.GetComponent<ColorPickerTester> ().PaintWindows = false;
		newVehicle.GetComponent<CarTexts> ().FrontText.color = new Color (1f, 1f, 1f);
		newVehicle.GetComponent<CarTexts> ().RearText.color = new Color(1f,1f,1f);
	}
	/// <summary>
	/// Runs before Start, so newVehicle and MyCarScript exist before any UI callback; a saved index
	/// at or beyond CarRes.Length throws when used as an index.
	/// </summary>
	void Awake(){
	
		Resources.UnloadUnusedAssets();

		


		// Saved CurrentInterior values are positions in this list, so its order must stay stable.
		CarInteriors=new string[]{
			"Interiors/Interior000",
			"Interiors/Interior001",
			"Interiors/Interior002",
			"Interiors/Interior003",
			"Interiors/Interior004"
		};
		CurrentInterior = PlayerPrefs.GetInt("CurrentInterior", 0);
		// Saved CurrntCar values and FastSelectCar numbers are positions here, so inserting a path
		// mid-list changes which car a saved index loads.
		CarRes = new string[]
        {
            //To add new car add car with the exact same path and name in the Resources/MyCars folder
          "MyCars/AB_Chevy_Caprice_14_WFL",  
          "MyCars/Nissan_350z_O_WFL",
          "MyCars/Victraf",

          "MyCars/Toyota_Hilux_Double_WFL",
          "MyCars/AB_Chevy_Tahoe_15_WFL",
          "MyCars/Yukon_08_WFL",
          "MyCars/AB_Hilux_16'_WFL",
          "MyCars/Accent",
          "MyCars/RGH_Lumina_SS_WFL",
          "MyCars/AB_Ford_F150_15_WFL",
          "MyCars/Toyota_Camry_WFL",
          "MyCars/AB_Toyota_Land_Cruiser_16_WFL",
          "MyCars/AB_SkyLineGTR2000_WFL",
          "MyCars/AB_Hyundai_Sonata_15_WFL",
          "MyCars/AB_Land_Cruiser_PickUp_WFL",
          "MyCars/AB_Cadillac_Escalde_13_WFL",
          "MyCars/AB_GMC_Bhbhane_WFL",
          "MyCars/AB_Nissan_280Z_WFL",
          "MyCars/Nissan_Patrol_08_WFL",
          "MyCars/AB_GMC_Yukon_15_WFL",
          "MyCars/AB_Toyota_Land_Cruiser_70_WFL",
          "MyCars/AB_Nissan_DDsn_WFL",
          "MyCars/AB_Jeep_Grand_Cherokee_15_WFL",
          "MyCars/AB_Mercedes_G_Class_WFL",
          "MyCars/AB_Lexus_LX570_16",
          "MyCars/Nissan_DDsn_Single_WFL",
          "MyCars/Toyota_LC_Standard_WFL",
          "MyCars/Chevy_Cruze",
          "MyCars/AB_GMC_Sierra_13",
          "MyCars/Nissan_Patrol_14",
          "MyCars/Toyota_Corolla_13",
          "MyCars/boznemer",
          "MyCars/dodgechallenger",
          "MyCars/ford_taurus",
          "MyCars/Kia_Optima_15_WFL",
          "MyCars/Toyota_Yaris_WFL",
          "MyCars/Nissan_Sunny_11_WFL",
          "MyCars/Hyundai_Elantra_WFL",
          "MyCars/GMC_Sierra_15_Single_WFL",
          "MyCars/Honda_Accord_9",
          "MyCars/GTR_71_25K",
          "MyCars/KIA_Cadenza_14",
          "MyCars/Dodge_Charger_15",
          "MyCars/Toyota_Camry_11_WFL",
          "MyCars/Toyota_Sequoia_WFL",
          "MyCars/AB_Hyundai_Genesis_WFL",
          "MyCars/AB_Nissan_Patrol_gr_y60_WFL",
          "MyCars/AB_Toyota_Avalon",
          "MyCars/AB_Range_land_Rover_WFL",
          "MyCars/Toyota_FJ_Crusier_16_WFL",
          "MyCars/AB_Nissan_VTC",
          "MyCars/Maybach_Edited",
          "MyCars/Dodge_Ram_Edited",
          "MyCars/Camry_2005_Edited",
          "MyCars/chev_selv_edited",
          "MyCars/chev_camaro_2015_edited",
          "MyCars/Ford_Mustang_GT_Edited",
          "MyCars/CHE_Imapala_Edited",
          "MyCars/Chrysler2012_Edited",
          "MyCars/Rolls_Royce_Edited",
          "MyCars/Toyota_Hillux_11_WFL",
          "MyCars/h3MedBack",
          "MyCars/H3_Peakup",
          "MyCars/Lexus_IS350_FSport_Exterior",
          "MyCars/toyota_gt86",
          "MyCars/Kia_Cadenza_17_WFL",
          "MyCars/Camry2002",
          "MyCars/TOYOTA HIACE",
          "MyCars/Porsche_Cayman_GT4_Edited_5.3_Scale",
          "MyCars/Nissan_GTR_Edited_120_Scale",
          "MyCars/Dodge_Charger_SRT8_Edited_4.5_scale",
          "MyCars/Lamborghini_Aventador_Edited_1.2_scale",
          "MyCars/Ferrari_599GTO_46_Scale",
		  "MyCars/BMW_M5_F10_Edited_4.5_Scale",
		  "MyCars/Truck_Edited_1.3_Scale"
        };
		CurrntCar = PlayerPrefs.GetInt("CurrntCar",0);

		// Decals are set up before the car is moved and its controller cached; NextCar does the
		// same steps but waits one second before the decals.
		newVehicle=Instantiate(Resources.Load(CarRes[CurrntCar], typeof(GameObject))) as GameObject;
		this.GetComponent<MenuDecalManagers>().InetDecals();
		newVehicle.transform.position = MySpownPoint.transform.position;
		MyCarScript = newVehicle.GetComponent<RCCCarControllerV2> ();
		// Shows or hides the bumper buttons according to the new car's DecalCarManager.
		FronBumber (1);

	}
	

	/// <summary>
	/// Colors the button at index wheels green and all others white, using wheelsChosen as the loop
	/// index from 0. Example: wheels = 2 with four buttons makes the third one green. A value
	/// outside the range leaves all of them white.
	/// </summary>
	public void SetDeffultWheelButton(int wheels)
	{
		wheelsChosen = 0;
		for(int i = 0; i < WheelsTypeButtons.Length; i++)
		{
			if (wheels == wheelsChosen) 
			{
				WheelsTypeButtons [i].GetComponent<Image> ().color = new Color (0f, 1f, 0f);
			}else{
				WheelsTypeButtons [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f);
			}
			wheelsChosen++;
		}
	}

	public void SetWeathers(int weather)
	{
		PlayerPrefs.SetInt ("weather", weather);
	}
	/// <summary>
	/// Saves the drift slider value, then asks the car's ColorPickerTester to save its colors and
	/// text.
	/// </summary>
	public void SaveMyCarColors(){
		
		PlayerPrefs.SetFloat ("DriftSlider", DriftSlider.value);
		newVehicle.GetComponent<ColorPickerTester> ().SaveCarColor ();
		newVehicle.GetComponent<ColorPickerTester> ().SaveText ();
	}
	
	/// <summary>
	/// Turns the headlights on or off, and light painting with them.
	/// </summary>
	public void EnableLight(bool LightE){
		if (LightE) {
			MyCarScript.headLightsOn = true;
			newVehicle.GetComponent<ColorPickerTester> ().PaintLight = true;
			} else {
				MyCarScript.headLightsOn = false;
			newVehicle.GetComponent<ColorPickerTester> ().PaintLight = false;
			
			}
	}
	/// <summary>
	/// Element 0 is used as a Light and elements 1 to 4 as meshes, so the car's headLights array
	/// needs at least five such entries.
	/// </summary>
	public void WightLights(){
		
		newVehicle.GetComponent<ColorPickerTester> ().PaintLight = false;
		MyCarScript.headLights [0].GetComponent<Light> ().color = new Color (1f, 1f, 1f);
		MyCarScript.headLights [1].GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
		MyCarScript.headLights [2].GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
		MyCarScript.headLights [3].GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
		MyCarScript.headLights [4].GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
		



	}
	public void SetWheelsType(int wheelsType){
		
			newVehicle.GetComponent<CarTexts> ().WheelsType = wheelsType;
		
	}
	
	/// <summary>
	/// Action 1 opens the options panel for the saved language (Lang 1 selects OptionsEn, any other
	/// value Options); Action 0 closes it after 0.3 s; other values do nothing.
	/// </summary>
	public void OpenOptionMenu (int Action) {
		int Lang = PlayerPrefs.GetInt ("Lang");
		if (Lang == 1) {
			if (Action == 1) {
				OptionsEn.SetActive (true);
				MainMenu.SetActive (false);
			} else if (Action == 0) {
				StartCoroutine (OptionsMenu ());
			}
		} else 
		{
			if (Action == 1) {
				Options.SetActive (true);
				MainMenu.SetActive (false);
			} else if (Action == 0) {
				StartCoroutine (OptionsMenu ());
			}
		}
	}

	/// <summary>
	/// Only 0 and 1 are stored; any other value leaves the saved flag as it was.
	/// </summary>
	public void FreeModeOrNot (int mode) {
		
		if (mode == 1) {
			PlayerPrefs.SetInt ("IsfreeMode", 1);
		} else if (mode == 0)
		{
			
			PlayerPrefs.SetInt ("IsfreeMode", 0);
		} 
	}
	/// <summary>
	/// Same 0/1 rule as FreeModeOrNot, under the key TatweefOrNot.
	/// </summary>
	public void TatweefOrNot (int mode) {

		if (mode == 1) {
			PlayerPrefs.SetInt ("TatweefOrNot", 1);
		} else if (mode == 0)
		{

			PlayerPrefs.SetInt ("TatweefOrNot", 0);
		} 
	}
	
	public void SelectTexture (int Selector) {
		StartCoroutine (LevelManSelector (Selector));
	}

	/// <summary>
	/// Switches panels by code. Codes 11 and 2 wait one second first; the others switch at once.
	/// Pairs go forward and back: 4/11 between onlineOffLine and CarEditor, 1/14 between
	/// onlineOffLine and levelSelector, 2/3 to the texture selector, 5/6 to NewMaps. Unknown codes
	/// do nothing.
	/// </summary>
	IEnumerator LevelManSelector(int Selector){

		if (Selector == 11) {
			yield return new WaitForSeconds (1f);
			CarEditor.SetActive (false);
			onlineOffLine.SetActive (true);
		}
		if (Selector == 1) {
			onlineOffLine.SetActive (false);
			levelSelector.SetActive (true);
		}
		if (Selector == 2) {
			yield return new WaitForSeconds (1f);
			levelSelector.SetActive (false);
			TextureSelextor.SetActive (true);
		}
		if (Selector == 3) {
			
			TextureSelextor.SetActive (false);
			levelSelector.SetActive (true);
		}
		if (Selector == 4) {
			
			onlineOffLine.SetActive (false);
			CarEditor.SetActive (true);
		}
		if (Selector == 5) {
			levelSelector.SetActive (false);
			NewMaps.SetActive (true);
		}
		if (Selector == 6) {
			NewMaps.SetActive (false);
			levelSelector.SetActive (true);
		}
		if (Selector == 14) {

			levelSelector.SetActive (false);
			onlineOffLine.SetActive (true);
		}


		}



	
	/// <summary>
	/// Reads the language before the 0.3 s wait, then hides the matching options panel and shows
	/// the main menu.
	/// </summary>
	IEnumerator OptionsMenu () {
		int Lang = PlayerPrefs.GetInt ("Lang");
		yield return new WaitForSeconds (0.3f);
		if (Lang == 1) {
			OptionsEn.SetActive (false);
			MainMenu.SetActive (true);
		} else {
			Options.SetActive (false);
			MainMenu.SetActive (true);
		}
	}
	/// <summary>
	/// Both buttons stay disabled until the swap coroutine re-enables them, so repeated clicks
	/// cannot start overlapping swaps. Mode 1 steps forward; mode 2 is chosen at the last index and
	/// wraps to 0.
	/// </summary>
	public void Next() {
		if (CurrntCar < CarRes.Length-1) {
			NextB.interactable = false;
			BackB.interactable = false;
			StartCoroutine (NextCar(1));
		} else {
			NextB.interactable = false;
			BackB.interactable = false;
			StartCoroutine (NextCar(2));
		}
	}
	/// <summary>
	/// Waits a second, then destroys the old car and unloads unused assets before it loads the next
	/// one. Example: when CurrntCar is the last index, Next passes 2 and the index becomes 0.
	/// </summary>
	IEnumerator NextCar (int x) {
		yield return new WaitForSeconds (1f);
		Destroy (newVehicle);
		Resources.UnloadUnusedAssets();
		if (x == 1) {
			CurrntCar++;
			PlayerPrefs.SetInt ("CurrntCar", CurrntCar);
			
		} else {
			CurrntCar = 0;
			PlayerPrefs.SetInt ("CurrntCar", CurrntCar);
			
		}
		newVehicle = Instantiate (Resources.Load (CarRes [CurrntCar])) as GameObject;
		newVehicle.transform.position = MySpownPoint.transform.position;
		MyCarScript = newVehicle.GetComponent<RCCCarControllerV2>();
		// The second wait comes before decal setup, the bumper check and re-enabling the buttons.
		yield return new WaitForSeconds (1f);
		this.GetComponent<MenuDecalManagers>().InetDecals();
		NextB.interactable = true;
		BackB.interactable = true;
		FronBumber (1);
	}
	/// <summary>
	/// Always disables the buttons and starts BacksxCar; the argument is 1 unless the current car
	/// is the last one.
	/// </summary>
	public void Backsx() {
		
		Debug.Log (CurrntCar);
		if (CurrntCar < CarRes.Length-1) {
			NextB.interactable = false;
			BackB.interactable = false;
			StartCoroutine (BacksxCar(1));
		} else {
			NextB.interactable = false;
			BackB.interactable = false;
			StartCoroutine (BacksxCar(2));
		}
	}
	IEnumerator BacksxCar (int x) {
		yield return new WaitForSeconds (1f);
		Destroy (newVehicle);
		Resources.UnloadUnusedAssets();
		// x is 1 or 2, so with at least three cars the first test passes and the branch depends on
		// CurrntCar: a nonzero index steps back by one, and 0 wraps to CarRes.Length - 1.
		if (x <= CarRes.Length-1 && CurrntCar !=0) {
			CurrntCar--;
			PlayerPrefs.SetInt ("CurrntCar", CurrntCar);
			print ("here");
		} else {
			CurrntCar = CarRes.Length-1;
			PlayerPrefs.SetInt ("CurrntCar", CurrntCar);
			print ("there");
		}
		newVehicle = Instantiate (Resources.Load (CarRes [CurrntCar])) as GameObject;
		newVehicle.transform.position = MySpownPoint.transform.position;
		MyCarScript = newVehicle.GetComponent<RCCCarControllerV2>();
		yield return new WaitForSeconds (1f);
		this.GetComponent<MenuDecalManagers>().InetDecals();
		NextB.interactable = true;
		BackB.interactable = true;
		FronBumber (1);
	}
	/// <summary>
	/// Jumps straight to a car; carNumber must be a valid CarRes index, and it is saved before the
	/// one-second wait.
	/// </summary>
	public void FastSelectCar(int carNumber){
		StartCoroutine (FastSelectCarWatier (carNumber));
	}
	IEnumerator FastSelectCarWatier(int carNumber){
		PlayerPrefs.SetInt ("CurrntCar", carNumber);
		CurrntCar = carNumber;
		yield return new WaitForSeconds(1f);
		Destroy(newVehicle);
		newVehicle = Instantiate(Resources.Load(CarRes[carNumber])) as GameObject;
		this.GetComponent<MenuDecalManagers>().InetDecals();
		newVehicle.transform.position = MySpownPoint.transform.position;
		MyCarScript = newVehicle.GetComponent<RCCCarControllerV2>();
		FronBumber (1);
	}
	IEnumerator ButtonsDis () {
		NextB.interactable = false;
		BackB.interactable = false;
		yield return new WaitForSeconds (2f);
		NextB.interactable = true;
		BackB.interactable = true;
	}
	public void CarEditorFun (int Operation) {
		StartCoroutine (MenuAnimator (Operation));
	}

	/// <summary>
	/// After 0.1 s switches panels by code: 1 opens editMenu from CarEditor and 13 returns; 2/3 car
	/// color, 4/5 drift, 6/7 wheels (12 also leaves wheels), 8/9 wheel shape, 10/11 wheel color,
	/// 15/16 suspension, 111/116 texting, 112/113 glass text, 114/115 plate, 210 decals.
	/// </summary>
	IEnumerator MenuAnimator(int Operation){
		yield return new WaitForSeconds (0.1f);
		if (Operation == 1) {
			CarEditor.SetActive (false);
			BackTexture.SetActive (true);
			editMenu.SetActive (true);
		}
		if (Operation == 2) {
			editMenu.SetActive (false);
			CarColrChange.SetActive (true);
		}
		if (Operation == 3) {
			CarColrChange.SetActive (false);
			editMenu.SetActive (true);
		}
		if (Operation == 4) {
			editMenu.SetActive (false);
			DriftMenu.SetActive (true);
		}
		if (Operation == 5) {
			DriftMenu.SetActive (false);
			editMenu.SetActive (true);
		}
		if (Operation == 6) {
			editMenu.SetActive (false);
			wheelsChange.SetActive (true);
		}
		if (Operation == 7) {
			wheelsChange.SetActive (false);
			editMenu.SetActive (true);
		}
		if (Operation == 8) {
			wheelsChange.SetActive (false);
			wheelShabe.SetActive (true);
		}
		if (Operation == 9) {
			wheelShabe.SetActive (false);
			wheelsChange.SetActive (true);
		}
		if (Operation == 10) {
			wheelsChange.SetActive (false);
			wheelsColor.SetActive (true);
		}
	
		if (Operation == 15) {
			wheelsChange.SetActive (false);
			wheelsSus.SetActive (true);
		}
		if (Operation == 16) {
			wheelsSus.SetActive (false);
			wheelsChange.SetActive (true);
		}
		if (Operation == 11) {
			wheelsColor.SetActive (false);
			wheelsChange.SetActive (true);
		}
		if (Operation == 12) {
			wheelsChange.SetActive (false);
			editMenu.SetActive (true);
		}
		if (Operation == 13) {
			editMenu.SetActive (false);
			CarEditor.SetActive (true);
		}
		if (Operation == 111) {
			editMenu.SetActive (false);
			TextingMainMenu.SetActive (true);
		}
		if (Operation == 112) {
			TextingMainMenu.SetActive (false);
			TextOnGlassMenu.SetActive (true);
		}
		if (Operation == 113) {
			TextingMainMenu.SetActive (true);
			TextOnGlassMenu.SetActive (false);
		}
		if (Operation == 114) {
			TextingMainMenu.SetActive (false);
			LeasenMenu.SetActive (true);
		}
		if (Operation == 115) {
			TextingMainMenu.SetActive (true);
			LeasenMenu.SetActive (false);
		}
		if (Operation == 116) {
			TextingMainMenu.SetActive (false);
			editMenu.SetActive (true);
		}

		// Opens both decal panels; Start hides DecalsMenu1 at first.
		if (Operation == 210) {
			editMenu.SetActive (false);
			DecalsMenu.SetActive (true);
			DecalsMenu1.SetActive (true);
		}

		
	}
	/// <summary>
	/// Splits each window text on newline, runs each line through ArabicFixer.Fix and adds a
	/// newline after every line, so the result always ends with one. Example: lines a and b give
	/// Fix(a), newline, Fix(b), newline.
	/// </summary>
	public void TextOnWindows()
	{
		string[] stringSeparators = new string[] { "\n" };
		string[] lines = FrontWindows.text.Split (stringSeparators, StringSplitOptions.None);
		for (int i = 0; i <= lines.Length-1; i++) 
		{
			FT += ArabicFixer.Fix(lines[i],false,false);
			FT += "\n";
		}
		newVehicle.GetComponent<CarTexts> ().FrontText.text = FT;
		lines = null;
		// The loop appends with +=, so without this reset the next call would put the old text in
		// front of the new.
		FT = string.Empty;
		string[] stringSeparators1 = new string[] { "\n" };
		string[] lines1 = RearWindows.text.Split (stringSeparators1, StringSplitOptions.None);
		for (int i = 0; i <= lines1.Length-1; i++) 
		{
			RT += ArabicFixer.Fix(lines1[i],false,false);
			RT += "\n";
		}
		newVehicle.GetComponent<CarTexts> ().RearText.text = RT;
		lines1 = null;
		RT = string.Empty;
	}
	/// <summary>
	/// The rear and the front plate fields on the car both take the rear input values, so both
	/// plates show the same text.
	/// </summary>
	public void TextOnLisens()
	{
		//Rear licens
		newVehicle.GetComponent<CarTexts> ().rearCarNumberAR.text = rearCarNumberAR.text;
		newVehicle.GetComponent<CarTexts> ().rearCarNumberEN.text = rearCarNumberEN.text;
		newVehicle.GetComponent<CarTexts> ().rearCarCharAR.text = rearCarCharAR.text;
		newVehicle.GetComponent<CarTexts> ().rearCarCharEN.text = rearCarCharEN.text;
		//Front Licens
		newVehicle.GetComponent<CarTexts> ().FrontCarNumberAR.text = rearCarNumberAR.text;
		newVehicle.GetComponent<CarTexts> ().FrontCarNumberEN.text = rearCarNumberEN.text;
		newVehicle.GetComponent<CarTexts> ().FrontCarCharAR.text = rearCarCharAR.text;
		newVehicle.GetComponent<CarTexts> ().FrontCarCharEN.text = rearCarCharEN.text;
	}

	public void SaveText(){
	}
	/// <summary>
	/// Tire 0 sets IsBalon to 1; any other value sets it to 0.
	/// </summary>
	public void IsBalon(int Tire){
		if (Tire == 0) {
			newVehicle.GetComponent<ColorPickerTester>().IsBalon = 1;
		} else {
			newVehicle.GetComponent<ColorPickerTester>().IsBalon = 0;
		}
	}
	
	/// <summary>
	/// ober 1 shows both bumper buttons only when the car's DecalCarManager reports IsDeBumber; 2
	/// and 3 call its DesableFT and DesableRT; other values do nothing.
	/// </summary>
	public void FronBumber (int ober) {
		if (ober == 1) {
			if (newVehicle.GetComponent<DecalCarManager> ().IsDeBumber) {
				RearBumber.SetActive (true);
				FrontBumber.SetActive (true);
			} else {
				RearBumber.SetActive (false);
				FrontBumber.SetActive (false);
			}
		} else if (ober == 2) {
			newVehicle.GetComponent<DecalCarManager> ().DesableFT ();
		} else if (ober == 3) {
			newVehicle.GetComponent<DecalCarManager> ().DesableRT ();
		}
	}

	/// <summary>
	/// Outlines only the button whose 1-based position equals color (color 2 outlines the second
	/// button), then enables garage smoke in that color.
	/// </summary>
	public void ChangeTireSmokeColor(int color){
		int i = 1;
		foreach (GameObject button in TireSmokeButton) {
			if (i != color) {
				button.GetComponent<Outline>().enabled = false;
			} else {
				button.GetComponent<Outline>().enabled = true;
			}
			i++;
		} 
		newVehicle.GetComponent<RCCCarControllerV2>().enableSmokeForGarage(true);
		newVehicle.GetComponent<RCCCarControllerV2>().SetSmokeColor(color);

		// Particle systems 2 and 3 must exist; velocityOverLifetime is a module struct that writes
		// through to its system, so setting z on these copies takes effect, here a constant of
		// -10.
		var gSLS = newVehicle.GetComponent<RCCCarControllerV2>()._wheelSlipAsphalt[2].velocityOverLifetime;
		var dSRS = newVehicle.GetComponent<RCCCarControllerV2>()._wheelSlipAsphalt[3].velocityOverLifetime;
		var minmax = new ParticleSystem.MinMaxCurve ();
		minmax.constantMax = -10f;
		gSLS.z = minmax;
		dSRS.z = minmax;
	}

	public void DisableTierSmoke(){
		newVehicle.GetComponent<RCCCarControllerV2> ().enableSmokeForGarage (false);
	}

	/// <summary>
	/// Entering hides the car, spawns the current interior at the spawn point, points the orbit
	/// camera at its CameraTarget at zero distance with a 60 degree view, and hides the child named
	/// protected. Leaving destroys the interior, shows the car again, targets SpoinPointxmx at
	/// distances 4.5 to 6.66 with a 30 degree view, and shows protected again later.
	/// </summary>
	public void CarInteriorCoustomize(bool Enter){

		if (Enter) {
			newVehicle.SetActive (false);
			InteriorObj = Instantiate (Resources.Load (CarInteriors [CurrentInterior])) as GameObject;
			InteriorObj.transform.position = MySpownPoint.transform.position;

			this.GetComponent<UltimateOrbitCamera> ().target = InteriorObj.GetComponent<InteriorScript> ().CameraTarget.transform;
			GetComponent<Camera> ().transform.FindChild ("protected").gameObject.SetActive (false);
			
			this.GetComponent<UltimateOrbitCamera> ().minDistance = 0f;
			this.GetComponent<UltimateOrbitCamera> ().maxDistance = 0f;
			this.GetComponent<Camera> ().fieldOfView = 60;
		} else {
			Destroy (InteriorObj);
			newVehicle.SetActive (true);
			this.GetComponent<UltimateOrbitCamera> ().target = GameObject.Find ("SpoinPointxmx").transform;
			this.GetComponent<UltimateOrbitCamera> ().minDistance = 4.5f;
			this.GetComponent<UltimateOrbitCamera> ().maxDistance = 6.66f;
			this.GetComponent<Camera> ().fieldOfView = 30;
			StartCoroutine(WaitColliders());
		}


	}

	IEnumerator WaitColliders (){
		yield return new WaitForSeconds (2f);
		// Entering the interior again meanwhile keeps it off.
		if (!InteriorObj)
			GetComponent<Camera> ().transform.FindChild ("protected").gameObject.SetActive (true);
	}
	/// <summary>
	/// Steps the interior with wrap-around through recursion. At the last index, next sets -1 and
	/// calls itself so that the increment gives 0; at 0, back sets Length so that the decrement
	/// gives Length - 1. Example: with five interiors at index 4, next goes to -1 and then 0. Each
	/// new choice is saved and copied to the car's CarTexts.
	/// </summary>
	public void NextBackInt(bool isNext){
			Destroy (InteriorObj);
			Resources.UnloadUnusedAssets();
			if (isNext) {
				if (CurrentInterior < CarInteriors.Length - 1) 
				{
					CurrentInterior++;
					InteriorObj = Instantiate (Resources.Load (CarInteriors [CurrentInterior])) as GameObject;
					PlayerPrefs.SetInt ("CurrentInterior", CurrentInterior);
					newVehicle.GetComponent<CarTexts>().CurrentInterior = CurrentInterior;
					InteriorObj.transform.position = MySpownPoint.transform.position;
					this.GetComponent<UltimateOrbitCamera> ().target = InteriorObj.GetComponent<InteriorScript> ().CameraTarget.transform;
				}else{
				CurrentInterior = -1;
					NextBackInt (true);
				}
			} else {
				if (CurrentInterior > 0) {
					CurrentInterior--;
					Debug.Log (CurrentInterior);
					InteriorObj = Instantiate (Resources.Load (CarInteriors [CurrentInterior])) as GameObject;
					PlayerPrefs.SetInt ("CurrentInterior", CurrentInterior);
					newVehicle.GetComponent<CarTexts>().CurrentInterior = CurrentInterior;
					InteriorObj.transform.position = MySpownPoint.transform.position;
					this.GetComponent<UltimateOrbitCamera>().target = InteriorObj.GetComponent<InteriorScript>().CameraTarget.transform;
				
				}else{
					CurrentInterior = CarInteriors.Length;
					NextBackInt (false);
				}
			}
		}
}
