// Language, Arabic input and services: StarterScene's menus, and the ads and screenshot of "3_T_mapCity".
using System;
using uPIe;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Only a new Font object carrying the name "BEBAS" is registered under that key; no font file
    /// is loaded.
    /// </summary>
    static partial void ServicePrefabs()
    {
        Host.Register("BEBAS", new Font { name = "BEBAS" });
    }

    // Buttons named after the methods of target they call.
    static void Buttons(Transform parent, object target, params string[] methods)
    {
        // Each string is the button's object name, its label and the instance method on target
        // that it calls. CreateDelegate binds that method when the scene is built and throws
        // ArgumentException when target has no method of that name fitting UnityAction (no
        // parameters, returning void). Each name below must therefore match its method's spelling
        // exactly, as in "InistaGram".
        foreach (var m in methods)
            Button(m, parent, m).onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, m));
    }

    /// <summary>
    /// The Text starts with the Arabic string, and LangScripts holds the English one with a font
    /// size and the LeftRight flag, e.g. Title at 72 and false.
    /// </summary>
    static void LangText(string name, Transform parent, string ar, string en, int size, bool left)
    {
        var l = Text(name, parent, ar).gameObject.AddComponent<LangScripts>();
        l.EnText = en;
        l.FontSizex = size;
        l.LeftRight = left;
    }

    static partial void StarterServices()
    {
        var menu = Obj("Menu").transform;
        LangText("Title", menu, "ﺝﺍﺮﻛ", "Garage", 72, false);
        LangText("PlayLabel", menu, "ﺐﻌﻠﻟﺍ ﺃﺪﺑﺍ", "Play", 48, true);
        var banner = UI<Image>("Banner", menu);
        banner.sprite = new Sprite { name = "ArBanner" };
        banner.gameObject.AddComponent<LangSprite>().EnSprite = new Sprite { name = "EnBanner" };
        var lang = Add<LangSwitch>("Lang", menu);
        Button("Arabic", menu, "ﻲﺑﺮﻋ").onClick.AddListener(lang.Ar);
        Button("English", menu, "English").onClick.AddListener(lang.En);

        // Each field sends every edit's new string through onValueChanged to its fix method. The
        // Texts beside it are the ones that fix component was given, FakeText for NameField.
        var fix = Add<FixArabicInbutFeald>("NameFix", menu);
        fix.FakeText = Text("NameText", menu);
        Field("NameField", menu).onValueChanged.AddListener(fix.FixInput);
        var input = Add<InbutArabicFix>("RoomFix", menu);
        input.SearchText = Text("SearchText", menu);
        input.PrivateRoomText = Text("PrivateRoomText", menu);
        input.PlayerNameText = Text("PlayerNameText", menu);
        Field("SearchField", menu).onValueChanged.AddListener(input.SearchFix);
        Field("PrivateRoomField", menu).onValueChanged.AddListener(input.PrivateRoomFix);
        Field("PlayerNameField", menu).onValueChanged.AddListener(input.PlayerNameFix);

        var share = Add<UM_Social_NativeSharing>("Sharing");
        share.GameUi = menu.gameObject;
        share.HajwalaLogo = Obj("Logo");
        share.HajwalaLogo.SetActive(false);
        // The buttons sit under the menu, while the components they call live on their own
        // objects.
        Buttons(menu, share, "ShareGame", "InistaGram", "RateGame", "QuavefenWib", "HajwalaFb", "quavefenTwiiter", "NCS", "ScreenShot");

        var services = Obj("GameServices");
        Buttons(menu, services.AddComponent<LeadrBoardAndArchevmentsISOAndroid>(), "ShowLeadersFuckers", "ShowAchevments");
        Buttons(menu, services.AddComponent<LeaderBoardAndArch>(), "OpenUI", "OpenUIArch", "showAchievementsUI");
        Buttons(menu, Add<EveryPalyTesting>("Recorder", menu), "StartRecoring", "PauseRecording", "ResumeRecording", "endRecording");

        // Pie menus: one follows the mouse (placed at the screen's centre), one the stick.
        var pie = Obj("PieMouse", menu);
        pie.transform.position = new Vector3(640, 360, 0);
        pie.AddComponent<uPIeMenu>();
        pie.AddComponent<CustomInputMouse>();
        Obj("PieGamepad", menu).AddComponent<CustomInputGamepad>();
    }

    // GameAds sits on the "GameMan" object (InGameScript_Ui hides its banner at game over);
    // ScreenShootCamera on the main camera. Both objects are shared with the driving part.
    static partial void CityServices()
    {
        // Found by the "GameMan" tag if another part already made it, else created here with that
        // name and tag.
        var gm = Shared("GameMan", "GameMan");
        var ads = gm.GetComponent<GameAds>() ?? gm.AddComponent<GameAds>();
        ads.ShowBannerOnStart = true;

        // MainCamera finds or makes the tagged camera, so the screenshot component goes on the
        // same camera the other city parts use.
        var shot = MainCamera().AddComponent<ScreenShootCamera>();
        var hud = Obj("ShotHud");
        Button("ScreenShot", hud.transform, "Shot").onClick.AddListener(shot.ScreenShot);
        shot.SetThemActiveFalse = new[] { hud };
        shot.SetThemActiveTrue = Obj("ShotLogo");
        shot.SetThemActiveTrue.SetActive(false);
        // Gadds gets the same GameAds instance that sits on the shared GameMan object.
        shot.Gadds = ads;
    }
}
