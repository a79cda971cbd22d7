/*
 * Applies and saves one car's customisation: paint, glossiness, headlight colour, suspension, gear
 * and drift settings, bumpers and plate texts. In "1_gameUi", Awake hooks the garage's pickers to
 * this car and keeps Garage for the save methods. Start then loads the records saved under CarName
 * plus "Color" and "Text", skipping another player's car in "Online". SaveCarColor and SaveText
 * write those same keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SaveMyGameData;

public class ColorPickerTester : MonoBehaviour
{
    public string CarName;
    public GameObject CarBody;
    public GameObject CarBodyMehs;
    public GameObject CarWindwosBody;
    public Material RearLightMat;
    [HideInInspector]
    public float GearIs;
    [HideInInspector]
    public float IsBalon;
    [HideInInspector]
    public bool PaintWindows;
    [HideInInspector]
    public bool PaintLight;
    [HideInInspector]
    public HSVPicker decalPicker;
    [HideInInspector]
    public MainMenuScript Garage;

    ColorSaveData ColorSave = new ColorSaveData();

    /// <summary>
    /// Read through Renderer.material, which gives this renderer its own material copy on first
    /// access, so painting one car leaves others sharing the asset untouched.
    /// </summary>
    Material BodyMat
    {
        get { return CarBodyMehs.GetComponent<Renderer>().material; }
    }

    void Awake()
    {
        // In the garage the pickers live in the scene: the car hooks itself to them, replacing the previous car.
        if (SceneManager.GetActiveScene().name == "1_gameUi")
        {
            // The camera tagged MainCamera must carry MainMenuScript here, or Awake throws.
            Garage = Camera.main.GetComponent<MainMenuScript>();
            decalPicker = Garage.decalPicker;
            HSVPicker picker = Garage.CarColorPaker.GetComponent<HSVPicker>();
            // RemoveAllListeners clears only listeners added from code, such as the previous
            // car's, so each picker then drives this car alone. Listeners set in the Inspector
            // stay.
            picker.onValueChanged.RemoveAllListeners();
            picker.onValueChanged.AddListener(Paint);
            Garage.GlassColorP.onValueChanged.RemoveAllListeners();
            Garage.GlassColorP.onValueChanged.AddListener(c => GetComponent<CarTexts>().WindowsColorInstance.color = c);
            HSVPicker text = Garage.TextWindowsPicker.GetComponent<HSVPicker>();
            text.onValueChanged.RemoveAllListeners();
            text.onValueChanged.AddListener(c => GetComponent<CarTexts>().FrontText.color = GetComponent<CarTexts>().RearText.color = c);
            HSVPicker rims = Garage.RimsPaker.GetComponent<HSVPicker>();
            rims.onValueChanged.RemoveAllListeners();
            rims.onValueChanged.AddListener(c => GetComponent<CarTexts>().RimMaterial.color = c);
        }
    }

    void Start()
    {
        // Another player's car online keeps its prefab paint; its owner's saves are not on this device.
        if (SceneManager.GetActiveScene().name == "Online" && !GetComponent<PhotonView>().isMine)
        {
            return;
        }
        // Each load returns early when nothing is saved under this car's key, leaving the prefab's
        // look.
        LoadColor();
        LoadText();
    }

    void Paint(Color c)
    {
        if (PaintLight)
        {
            SetLights(c);
        }
        else
        {
            BodyMat.color = c;
        }
    }

    void SetLights(Color c)
    {
        // Recolours every headlight, and its lens material only when the light's own object has a
        // MeshRenderer.
        foreach (Light l in GetComponent<RCCCarControllerV2>().headLights)
        {
            l.color = c;
            MeshRenderer lens = l.GetComponent<MeshRenderer>();
            if (lens)
            {
                lens.material.color = c;
            }
        }
    }

    public void EnableInterior(bool interior)
    {
        CarBody.SetActive(!interior);
    }

    public void SaveCarColor()
    {
        RCCCarControllerV2 car = GetComponent<RCCCarControllerV2>();
        CarTexts texts = GetComponent<CarTexts>();
        DecalCarManager bumpers = GetComponent<DecalCarManager>();
        // The gear toggle is stored as a float: on gives 1, off gives 0.
        GearIs = Garage.GearToggle.isOn ? 1 : 0;
        // saveColore takes its values by position, so their order must match the saved record.
        // Suspension is saved from the left wheels only, and LoadColor copies each value to both
        // sides, e.g. a front-left distance of 0.2 becomes 0.2 on both front wheels.
        ColorSave.saveColore(CarName + "Color", BodyMat.color, texts.rimsManagers.rimNum, Garage.DriftSlider.value, BodyMat.GetFloat("_Glossiness"),
            texts.RimMaterial.color, texts.RimMaterial.GetFloat("_Glossiness"), car.FrontLeftWheelCollider.suspensionDistance,
            car.RearLeftWheelCollider.suspensionDistance, GearIs, IsBalon, bumpers.FrontBumper, bumpers.RearBumper);
        texts.serializWheelsDeta();
    }

    public void SaveText()
    {
        CarTexts texts = GetComponent<CarTexts>();
        // Colours are stored as hex strings. Only headLights[0]'s colour is saved, and LoadText
        // applies it to every headlight, so the car needs at least one headlight.
        ColorSave.CarSaveText(CarName + "Text", new SaveTexting
        {
            FrontText = texts.FrontText.text,
            RearText = texts.RearText.text,
            rearCarNumberAR = texts.rearCarNumberAR.text,
            rearCarNumberEN = texts.rearCarNumberEN.text,
            rearCarCharAR = texts.rearCarCharAR.text,
            rearCarCharEN = texts.rearCarCharEN.text,
            STextWindowsColor = MenuDecalManagers.ColorToHex(texts.FrontText.color),
            LightColor = MenuDecalManagers.ColorToHex(GetComponent<RCCCarControllerV2>().headLights[0].color)
        });
    }

    void LoadColor()
    {
        MySaveColor s = ColorSave.LoadsavedColore(CarName + "Color", false);
        if (s == null)
        {
            return;
        }
        BodyMat.color = new Color(s.CarColor_R, s.CarColor_G, s.CarColor_B, s.CarColor_A);
        BodyMat.SetFloat("_Glossiness", s.Glossiness);
        GearIs = s.GearIs;
        IsBalon = s.IsBalon;
        RCCCarControllerV2 car = GetComponent<RCCCarControllerV2>();
        car.FrontLeftWheelCollider.suspensionDistance = s.FontSus;
        car.FrontRightWheelCollider.suspensionDistance = s.FontSus;
        car.RearLeftWheelCollider.suspensionDistance = s.RearSus;
        car.RearRightWheelCollider.suspensionDistance = s.RearSus;
        DecalCarManager bumpers = GetComponent<DecalCarManager>();
        if (bumpers.IsDeBumber)
        {
            bumpers.FrontBumper = s.frontBump;
            bumpers.RearBumper = s.rearBump;
            bumpers.LoadFrontBump(s.frontBump);
            bumpers.LoadRearBump(s.rearBump);
        }
        // Garage is set only by Awake in the garage scene; elsewhere the menu controls are left
        // alone.
        if (Garage)
        {
            Garage.DriftSlider.value = s.Drifting;
            Garage.GearToggle.isOn = GearIs != 0;
        }
    }

    void LoadText()
    {
        SaveTexting s = ColorSave.LoadCarText(CarName + "Text", false);
        if (s == null)
        {
            return;
        }
        CarTexts texts = GetComponent<CarTexts>();
        texts.FrontText.text = s.FrontText;
        texts.RearText.text = s.RearText;
        // The saved rear plate values also fill the front plate, which has no saved fields of its
        // own.
        texts.rearCarNumberAR.text = texts.FrontCarNumberAR.text = s.rearCarNumberAR;
        texts.rearCarNumberEN.text = texts.FrontCarNumberEN.text = s.rearCarNumberEN;
        texts.rearCarCharAR.text = texts.FrontCarCharAR.text = s.rearCarCharAR;
        texts.rearCarCharEN.text = texts.FrontCarCharEN.text = s.rearCarCharEN;
        texts.FrontText.color = texts.RearText.color = MenuDecalManagers.Hex2RGB(s.STextWindowsColor);
        SetLights(MenuDecalManagers.Hex2RGB(s.LightColor));
    }
}
