using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The splash, menu, sound button, navigation, loading scene, credits, new game options, start, ads and notices,
// the remote ad switch and the saved player names.
public class MenuTests {
    static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }
    static bool Shown(string name) { return GameObject.Find(name) != null; }
    static bool Chosen(string name) { return GameObject.Find(name).GetComponent<UIRadioBtn>().Value; }
    static void Run(params string[] lines) { foreach (string line in lines) Assert.Equal("", Play.Run(line)); }

    static void Options() {
        Fresh.Start("MainMenu");
        Run("tap Play", "wait 0.5");
    }

    // The splash scene goes on to the main menu.
    [Fact]
    public void SplashLoadsTheMenu() {
        Fresh.Start("Splash");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // The first menu start seeds the product lists and the tutorial flag; an upgraded owner of pin 6
    // loses it, gets 60000 coins and the notice, once.
    [Fact]
    public void MenuStartSeedsDefaultsAndRefundsTheGoldenPinOnce() {
        Globals.ShouldShowFullTutorial = false;
        Fresh.Start("MainMenu");
        Assert.Equal("0 ", PlayerPrefs.GetString("BallsUnlocked"));
        Assert.Equal("0 ", PlayerPrefs.GetString("StagesActive"));
        Assert.True(Globals.ShouldShowFullTutorial);
        Assert.True(GoogleAnalyticsFacade.SessionOpen && AdMobFacade.Instance.AtBottom);
        Assert.False(Shown("GoldenPinNoticeText"));

        PlayerPrefs.SetInt("FirstTimePlaying", 1);
        PlayerPrefs.SetInt("FirstTimePlaying1_2", 0);
        PlayerPrefs.SetString("PinsUnlocked", "0 6 ");
        PlayerPrefs.SetString("PinsActivated", "0 6 ");
        PlayerPrefs.SetInt("CoinsLeft", 1500);
        Run("load MainMenu", "wait 0.5");
        Assert.True(Shown("GoldenPinNoticeText"));
        Assert.Equal(61500, PlayerPrefs.GetInt("CoinsLeft"));
        Assert.Equal("0 ", PlayerPrefs.GetString("PinsUnlocked"));
        Assert.Equal("0 ", PlayerPrefs.GetString("PinsActivated"));

        PlayerPrefs.SetInt("FirstTimePlaying1_2", 0);
        PlayerPrefs.SetString("PinsUnlocked", "0 6 ");
        Run("load MainMenu", "wait 0.5");
        Assert.False(Shown("GoldenPinNoticeText"));
        Assert.Equal(61500, PlayerPrefs.GetInt("CoinsLeft"));
    }

    // The sound button saves IsMute and sets the volume; the next menu start restores both.
    [Fact]
    public void SoundButtonMutesAndIsRemembered() {
        Fresh.Start("MainMenu");
        Run("tap SoundButton");
        Assert.Equal(1, PlayerPrefs.GetInt("IsMute"));
        Assert.Equal(0f, AudioListener.volume);
        Play.Start("MainMenu");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("SoundButton (state 1)", Play.Run("show"));
        Run("tap SoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt("IsMute"));
        Assert.Equal(1f, AudioListener.volume);
    }

    // Play, Store and Credits change scene, Leaderboards and Achievements open OpenFeint, Escape quits.
    [Fact]
    public void MenuButtonsNavigate() {
        Fresh.Start("MainMenu");
        Run("tap Leaderboards", "tap Achievements");
        Assert.Equal(new[] { "leaderboards", "achievements" }, OpenFeintFacade.Dashboards);
        foreach (var (button, scene) in new[] { ("Play", "New_Game_Options"), ("Store", "New_Store_Scene_Alrerix"), ("Credits", "Credits_Scene") }) {
            Run("load MainMenu", "wait 0.5", "tap " + button);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Run("load MainMenu", "wait 0.5", "escape");
        Assert.True(Host.QuitRequested);
    }

    // The loading scene loads the scene SceneToLoad names; unknown values load the game.
    [Theory]
    [InlineData(0, "New_Bowling_Scene")]
    [InlineData(1, "New_Store_Scene_Alrerix")]
    [InlineData(2, "MainMenu")]
    [InlineData(5, "New_Bowling_Scene")]
    public void LoadingSceneLoadsTheChosenScene(int sceneToLoad, string scene) {
        Fresh.Start("MainMenu");
        MainLoadingScript.SceneToLoad = sceneToLoad;
        Run("load LoadingScene", "wait 0.1");
        Assert.Equal(scene, Application.loadedLevelName);
    }

    // The credits unlock their achievement; the back button and Escape return to the menu.
    [Fact]
    public void CreditsUnlockAndReturn() {
        Fresh.Start("MainMenu");
        Run("tap Credits", "wait 0.5");
        Assert.Contains((int)AchievementIDs.CreditsView, OpenFeintFacade.Achievements);
        Run("tap BackButton", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("tap Credits", "wait 0.5", "escape", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // Rows are added and removed, a remembered name fills a row the first time only, the player count
    // switches 3/10 frames, blank names are refilled, Escape returns to the menu.
    [Fact]
    public void OptionsRowsNamesAndFrames() {
        Options();
        PlayerPrefs.SetInt("players", 3);
        PlayerPrefs.SetString("player1", "Bob");
        PlayerPrefs.SetString("player2", "Cy");
        Run("load New_Game_Options", "wait 0.5");
        Assert.False(Shown("GameOptionsSpriteText2"));
        Run("tap GameOptionsAddPlayerButton2");
        Assert.Equal("Bob", Text("GameOptionsSpriteText2"));
        Assert.True(Chosen("GameOptions10FramesButton"));
        Run("tap GameOptionsAddPlayerButton3");
        Assert.Equal("Cy", Text("GameOptionsSpriteText3"));
        Assert.True(Chosen("GameOptions3FramesButton"));
        Run("type GameOptionsSpriteText3 Zed", "tap GameOptionsRemovePlayerButton3");
        Assert.False(Shown("GameOptionsSpriteText3"));
        Assert.True(Chosen("GameOptions10FramesButton"));
        Run("tap GameOptionsAddPlayerButton3");
        Assert.Equal("Zed", Text("GameOptionsSpriteText3"));
        Run("tap GameOptionsAddPlayerButton4", "tap GameOptionsAddPlayerButton5", "tap GameOptionsAddPlayerButton6");
        Run("type GameOptionsSpriteText6  ", "wait 0.1");
        Assert.Equal("Player 6", Text("GameOptionsSpriteText6"));
        Run("escape", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // Start saves the shown names, sets the frames, builds the players, stops the menu music and loads the
    // game through the loading scene.
    [Fact]
    public void StartPlayBuildsTheGame() {
        Options();
        Assert.True(GameObject.Find("BgMusic").audio.isPlaying);
        Run("tap GameOptionsAddPlayerButton2", "type GameOptionsSpriteText2 Bob", "tap GameOptions3FramesButton", "tap GameOptionsPlayButton");
        Assert.Equal("New_Bowling_Scene", Application.loadedLevelName);
        Assert.False(BgMusic.Instance.audio.isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("players"));
        Assert.Equal("Bob", PlayerPrefs.GetString("player1"));
        Assert.Equal(3, PlayerGroup.actualLastFrame);
        Assert.Equal(2, Globals.Instance().thePlayerGroup.TotalPlayers);
        Assert.Equal(3, Globals.Instance().thePlayerGroup.maxFrames);
        Assert.Contains("Game Modes/Number of Frames/3 frames game/1", GoogleAnalyticsFacade.Events);
    }

    // A banner click pauses time until it closes; both networks failing turn the offline ad on; the no-ads
    // message shows once; the golden-pin notice mails and closes.
    [Fact]
    public void AdCallbacksAndNotices() {
        Fresh.Start("MainMenu");
        Assert.True(Shown("NoAdsText"));
        Run("send AdSystemListener OnClickedOnBanner");
        Assert.Equal(0f, Time.timeScale);
        Run("send AdSystemListener OnFinishedViewingBanner");
        Assert.Equal(1f, Time.timeScale);
        Run("send AdSystemListener OnFailedToReceiveiAd", "send AdSystemListener OnFailedToReceiveAdMobAd", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("ShowOfflineAd"));
        Run("tap CloseNoAdsMessage");
        Assert.False(Shown("NoAdsText"));

        PlayerPrefs.SetInt("FirstTimePlaying", 1);
        PlayerPrefs.SetInt("FirstTimePlaying1_2", 0);
        PlayerPrefs.SetString("PinsUnlocked", "0 6 ");
        Run("load MainMenu", "wait 0.5");
        Assert.False(Shown("NoAdsText"));
        Run("tap EmailUs");
        Assert.StartsWith("mailto:", Assert.Single(Host.OpenedUrls));
        Run("tap CloseNotice");
        Assert.False(Shown("GoldenPinNoticeText"));
    }

    // Rule: the remote switch fetched at menu start: a body with "0" shows the AdMob banner, a body without one
    // hides ads (and keeps iAd off), a failed fetch hides ads.
    [Theory]
    [InlineData("0", true)]
    [InlineData("1", false)]
    [InlineData(null, false)]
    public void RemoteAdSwitch(string body, bool adsShown) {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var http = new HttpListener();
        if (body != null) {
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            http.GetContextAsync().ContinueWith(t => {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                t.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
                t.Result.Response.Close();
            });
        }
        Environment.SetEnvironmentVariable("WWW_HOSTS", "conf.example=127.0.0.1:" + port);
        try {
            Globals.ShouldHideAds = Globals.RemoteShouldHideAds = false;
            typeof(AdSystemListener).GetField("alreadyLoadedAd", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            AdMobFacade.Instance.hide();
            iAdFacade.Instance.hide();
            Fresh.Start("MainMenu");
            // The fetch takes real time, which the host's frames do not.
            for (var clock = Stopwatch.StartNew(); !AdMobFacade.Instance.Visible && !Globals.ShouldHideAds && clock.ElapsedMilliseconds < 5000; Thread.Sleep(20))
                Run("wait 0.05");
            Assert.Equal(adsShown, AdMobFacade.Instance.Visible);
            Assert.Equal(!adsShown, Globals.ShouldHideAds);
            Assert.Equal(body == "1", Globals.RemoteShouldHideAds);
            Run("send AdSystemListener OnReceivediAd");
            Assert.Equal(adsShown, iAdFacade.Instance.Visible);
        } finally {
            Environment.SetEnvironmentVariable("WWW_HOSTS", null);
            http.Close();
        }
    }

    // Rule: StartPlay saves the shown names and the options screen reads them back (row 1 at start, others when
    // added); saving fewer names leaves the older entries stored but unread.
    [Fact]
    public void PlayerNamesAreSavedAndReadBack() {
        Options();
        Run("tap GameOptionsAddPlayerButton3", "type GameOptionsSpriteText1 Ann", "type GameOptionsSpriteText2 Bob",
            "type GameOptionsSpriteText3 Cy", "tap GameOptionsPlayButton", "wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt("players"));
        Run("load New_Game_Options", "wait 0.5");
        Assert.Equal("Ann", Text("GameOptionsSpriteText1"));
        Run("tap GameOptionsAddPlayerButton2");
        Assert.Equal("Bob", Text("GameOptionsSpriteText2"));
        Run("tap GameOptionsPlayButton", "wait 0.1", "load New_Game_Options", "wait 0.5", "tap GameOptionsAddPlayerButton3");
        Assert.Equal("Cy", PlayerPrefs.GetString("player2"));
        Assert.Equal("Player 3", Text("GameOptionsSpriteText3"));
    }
}
