/*
 * Checks language switching, Arabic text shaping, ads, sharing and screenshots, leaderboards and
 * achievements, screen recording and pie-menu input in the starter and city scenes. Start resets
 * the world and the static state of the ad, recording, game-service and leaderboard classes,
 * routes the host log into a list, then runs optional pref commands before loading a scene.
 * Assertions read components found by object name, the static service flags, or lines captured in
 * the log.
 */
using System.Collections.Generic;
using uPIe;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
    List<string> log = new List<string>();
    UM_GameServiceManager gs = UM_GameServiceManager.Instance;

    // A fresh world (the services' own state too) with the scene loaded; the log catches Debug.Log and OpenURL.
    void Start(string scene, string prefs = "")
    {
        Cli.Reset(null);
        log.Clear();
        Host.Log = log.Add;
        // These static service fields are reset by hand so that banners, scores, flags and
        // callbacks from an earlier test do not carry into this one.
        UM_AdManager.BannersShown.Clear();
        UM_AdManager.InterstitialLoaded = false;
        AudioListener.volume = 1;
        Everyplay.Recording = Everyplay.Paused = Everyplay.HasRecording = false;
        gs.ConnectionSate = UM_ConnectionState.DISCONNECTED;
        gs.BestScores.Clear();
        UM_GameServiceManager.OnPlayerConnected = null;
        GooglePlayManager.ActionScoresListLoaded = null;
        GooglePlayManager.Instance.LeaderBoards.Clear();
        // Pref commands must end with a newline, because they are prepended to the scene command.
        Cli.Run(prefs + "scene " + scene);
    }

    /// <summary>
    /// GameObject.Find only finds active objects, so a missing or inactive name throws here.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void EnglishSwapsTextFontSizeAlignmentAndSpriteArabicKeepsThem()
    {
        Start("StarterScene");
        // Arabic is the default. After a reload in English, the text, font, size, alignment and
        // banner sprite all change, and Arabic restores them.
        Assert.Equal("ﺝﺍﺮﻛ", Get<Text>("Title").text);
        Assert.Equal("ArBanner", Get<Image>("Banner").sprite.name);
        Cli.Run("click English\nscene StarterScene");
        Text title = Get<Text>("Title"), play = Get<Text>("PlayLabel");
        Assert.Equal(("Garage", "BEBAS", 72), (title.text, title.font.name, title.fontSize));
        Assert.Equal(("Play", 48, TextAnchor.LowerLeft), (play.text, play.fontSize, play.alignment));
        Assert.Equal(TextAnchor.UpperLeft, title.alignment);
        Assert.Equal("EnBanner", Get<Image>("Banner").sprite.name);
        Cli.Run("click Arabic\nscene StarterScene");
        // Back in Arabic the font is null and the size 14, so none of the English settings remain.
        Assert.Equal(("ﺝﺍﺮﻛ", null, 14), (Get<Text>("Title").text, Get<Text>("Title").font, Get<Text>("Title").fontSize));
        Assert.Equal("ArBanner", Get<Image>("Banner").sprite.name);
    }

    [Fact]
    public void TypedArabicIsShownShapedAndReversed()
    {
        Start("StarterScene");
        // Setting a field's text updates its paired Text: Arabic words are shaped and their order
        // reversed, the digits keep their order, and Latin text passes through unchanged.
        Get<InputField>("NameField").text = "خط مدينة";
        Get<InputField>("SearchField").text = "مدينة كبيرة";
        Get<InputField>("PrivateRoomField").text = "لا 12";
        Get<InputField>("PlayerNameField").text = "Ali";
        Assert.Equal("ﺔﻨﻳﺪﻣ ﻂﺧ", Get<Text>("NameText").text);
        Assert.Equal("ﺓﺮﻴﺒﻛ ﺔﻨﻳﺪﻣ", Get<Text>("SearchText").text);
        Assert.Equal("12 ﻻ", Get<Text>("PrivateRoomText").text);
        Assert.Equal("Ali", Get<Text>("PlayerNameText").text);
    }

    [Fact]
    public void AdsStartWithBannerAndInterstitialMutesUntilClosed()
    {
        Start("3_T_mapCity");
        // In the city one banner is shown and an interstitial is preloaded. showINTERS mutes sound
        // at once, and a frame later the ad closes and the volume returns to 1.
        Assert.Equal(new[] { true }, UM_AdManager.BannersShown);
        Assert.True(UM_AdManager.InterstitialLoaded);
        var ads = GameObject.FindWithTag("GameMan").GetComponent<GameAds>();
        ads.showINTERS();
        Assert.Equal(0, AudioListener.volume);
        Host.Frame();
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("Interstitial Ad was closed", log);
        // Nothing is loaded any more, so a second call shows no ad and keeps the sound on.
        ads.showINTERS();
        Host.Frame();
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PurchasedNoAdsSkipsInitBannerAndInterstitial()
    {
        // With disableAds at 10, there is no ad init, no banner, and neither an interstitial nor
        // the mute.
        Start("3_T_mapCity", "pref disableAds 10\n");
        Assert.Empty(UM_AdManager.BannersShown);
        Assert.DoesNotContain("Ads: initialised", log);
        GameObject.FindWithTag("GameMan").GetComponent<GameAds>().showINTERS();
        Host.Frame();
        Assert.Equal(1, AudioListener.volume);
        Assert.DoesNotContain("Ads: interstitial shown", log);
    }

    [Fact]
    public void ShareGameSendsBestScoreAndLinksOpen()
    {
        Start("StarterScene", "pref BestScore 42\n");
        // Share text appends the best score to the store link, and Rate opens the app's market
        // page.
        Cli.Run("click ShareGame\nclick RateGame");
        Assert.Contains("Share: \"SampleStudio\" \"https://play.google.com/store/search?q=sample%20studio     Score42\"", log);
        Assert.Contains("OpenURL: market://details?id=com.SampleStudio.SL", log);
    }

    [Fact]
    public void ScreenshotsAreSharedWithInterfaceHiddenThenRestored()
    {
        Start("StarterScene");
        var menu = GameObject.Find("Menu");
        var logo = Get<UM_Social_NativeSharing>("Sharing").HajwalaLogo;
        // Each log line is tagged with the parts visible at that moment. The share line therefore
        // shows the menu hidden and the logo shown during the 1280x720 capture, and afterwards
        // both are restored.
        Host.Log = s => log.Add(s + (menu.activeSelf ? " ui" : "") + (logo.activeSelf ? " logo" : ""));
        Cli.Run("click ScreenShot");
        Assert.Contains(log, l => l.EndsWith("\"\", image 1280x720 logo"));
        Assert.True(menu.activeSelf && !logo.activeSelf);

        Start("3_T_mapCity");
        var hud = GameObject.Find("ShotHud");
        var shot = Object.FindObjectOfType<ScreenShootCamera>();
        // In the city the HUD and banner are hidden and the logo shown during the capture, then
        // all three are restored.
        Host.Log = s => log.Add(s + (hud.activeSelf ? " hud" : "") + (UM_AdManager.BannersShown[0] ? " banner" : "")
            + (shot.SetThemActiveTrue.activeSelf ? " logo" : ""));
        Cli.Run("click ScreenShot");
        Assert.Contains(log, l => l.EndsWith("\"\", image 1280x720 logo"));
        Assert.True(hud.activeSelf && UM_AdManager.BannersShown[0] && !shot.SetThemActiveTrue.activeSelf);
    }

    [Fact]
    public void BestScoreIsSubmittedThreeSecondsAfterStartAndNameKept()
    {
        Start("StarterScene", "pref BestScore 42\n");
        // The score is not yet submitted after 100 frames and is submitted by frame 150.
        Host.Frames(100);
        Assert.Empty(gs.BestScores);
        Host.Frames(50);
        Assert.Equal(42, gs.BestScores["LeadersFuckers"]);
        Assert.Equal(gs.Player.Name, PlayerPrefs.GetString("playerName"));
        // Unlocking one achievement makes it appear in the shown list.
        LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("Ach2");
        Cli.Run("click ShowLeadersFuckers\nclick ShowAchevments");
        Assert.Contains("Game service: leaderboard LeadersFuckers shown, best 42", log);
        Assert.Contains("Game service: achievements shown, unlocked: Ach2", log);
    }

    [Fact]
    public void GooglePlayScoreListIsLoggedWhenTheBoardExists()
    {
        Start("StarterScene");
        // Three cases: with no board, the lookup logs that none exists; with a board lacking the
        // player, it only loads and logs no player score; once the player has 42, the player ranks
        // 2 behind ace's 90.
        Host.Frames(110);
        Assert.Contains("No Leaderboard found", log);
        log.Clear();
        Cli.Run("board YOUR_LEADERBOARD_ID ace 90\nscene StarterScene\nframes 110");
        Assert.Contains("Status: Loading Leader Boards Data...", log);
        Assert.DoesNotContain(log, l => l.StartsWith("currentPlayerScore"));
        Cli.Run("board YOUR_LEADERBOARD_ID me 42\nscene StarterScene");
        Host.Frames(110);
        Assert.Contains("OnScoreUpdated 1 ace 90", log);
        Assert.Contains("currentPlayerScore: 42 rank:2", log);
        Cli.Run("click OpenUI");
        Assert.Contains("Google Play: leaderboards shown", log);
    }

    [Fact]
    public void RecordingButtonsStartPauseResumeAndStop()
    {
        Start("StarterScene");
        Cli.Run("click StartRecoring\nclick PauseRecording");
        Assert.True(Everyplay.Recording && Everyplay.Paused);
        Cli.Run("click ResumeRecording");
        Assert.True(Everyplay.Recording && !Everyplay.Paused);
        Cli.Run("click endRecording");
        Assert.False(Everyplay.Recording);
        Assert.Contains("Everyplay: playing the last recording", log);
    }

    [Fact]
    public void PieMenuInputFollowsMouseOrAxes()
    {
        Start("StarterScene");
        // The mouse position feeds the mouse menu and the two axes feed the gamepad menu, and both
        // menus use the custom input system.
        Cli.Run("mouse 700 400\naxis Horizontal 0.5\naxis Vertical -1");
        uPIeMenu mouse = Get<uPIeMenu>("PieMouse"), pad = Get<uPIeMenu>("PieGamepad");
        Assert.True(mouse.CustomInput == new Vector2(700, 400) && !mouse.ControlWithGamepad && mouse.UseCustomInputSystem);
        Assert.True(pad.CustomInput == new Vector2(0.5f, -1) && pad.ControlWithGamepad && pad.UseCustomInputSystem);
    }
}
