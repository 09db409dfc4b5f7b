using System.Collections.Generic;
using UnityEngine;

// The menu scenes: MainMenu and New_Game_Options.
public static class Menus {
    // The main menu, and the objects kept across scenes that live in it (BgMusic, Materials, AdSystemListener).
    // Those are built on the first visit only: a second copy would not replace the kept Instance, and
    // MainMenuLogic would keep every visit's BgMusic copy alive (it calls DontDestroyOnLoad on its bgMusic).
    public static void MainMenu() {
        Transform music = BgMusic.Instance != null ? BgMusic.Instance.transform : null;
        if (music == null) {
            AudioSource source = Build.Audio("BgMusic");
            source.loop = true;
            source.gameObject.AddComponent<BgMusic>();
            music = source.transform;
        }
        if (Materials.Instance == null) MaterialsObject();
        if (AdSystemListener.Instance == null) Build.Add<AdSystemListener>("AdSystemListener");
        Build.Add<OfflineAd>("OfflineAd");

        MainMenuLogic menu = Build.Add<MainMenuLogic>("MainMenuLogic");
        menu.mainCamera = Build.Camera("MainCamera");
        menu.mainCamera.tag = "MainCamera";
        menu.bgMusic = music;
        menu.bgMenuMusic = (AudioClip)Resources.Load("Sounds/bgMusic1", typeof(AudioClip));
        menu.buttonPlay = Build.Button("Play", null, menu, "PushButtonPlay");
        menu.buttonStore = Build.Button("Store", null, menu, "PushStoreButton");
        menu.buttonCredits = Build.Button("Credits", null, menu, "ChangeToCredits").transform;
        menu.buttonLeaderboards = Build.Button("Leaderboards", null, menu, "LaunchLeaderboards").transform;
        menu.buttonAchievements = Build.Button("Achievements", null, menu, "LaunchAchievements").transform;
        menu.buttonMusic = Build.Add<UIStateToggleBtn>("SoundButton").transform;   // MainMenuLogic sets its delegate

        menu.loadingPopup = Build.Obj("LoadingPopup").transform;
        Build.Text("LoadingPopupText", menu.loadingPopup, "Loading...");

        // Shown by MainMenuLogic.Start to an upgraded player whose golden pin was refunded.
        Transform notice = Build.Camera("GoldenPinNoticeCamera").transform;
        menu.goldenPinNoticeCamera = notice.gameObject;
        GoldenPinNoticeManager noticeManager = Build.Add<GoldenPinNoticeManager>("GoldenPinNotice", notice);
        Build.Text("GoldenPinNoticeText", notice, "The golden pin has changed. We removed your old golden pin and gave you " +
            Globals.refundForGoldenPin + " coins instead.");
        Build.Button("EmailUs", notice, noticeManager, "EmailUs");
        Build.Button("CloseNotice", notice, noticeManager, "Close");

        // Shown once; NoAdsMessage hides its parent.
        Transform noAds = Build.Obj("NoAdsPopup").transform;
        NoAdsMessage noAdsMessage = Build.Add<NoAdsMessage>("NoAdsMessage", noAds);
        Build.Text("NoAdsText", noAds, "Any purchase in the store removes the ads.");
        Build.Button("CloseNoAdsMessage", noAds, noAdsMessage, "CloseMessage");
    }

    // Blank art, sized by the product data and the scripts: 60 balls, pins 0-39 plus the golden pin 40
    // (PinsManager), 3 alleys (GameManager instantiates one as "Stage"), 3 bumper pairs (BumperManager), 6 music covers.
    static void MaterialsObject() {
        Materials materials = Build.Add<Materials>("Materials");
        materials.ballMaterials = Build.Mats("Ball", 60);
        materials.pinMaterials = Build.Mats("Pin", Globals.newGoldenPinIndex + 1);
        materials.musicMaterials = Build.Mats("Music", 6);
        materials.alleys = new GameObject[3];
        materials.bumpers = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            materials.alleys[i] = Host.Prefab(Build.Obj("Alley" + i));
            GameObject bumper = Build.Obj("Bumper" + i);
            Build.Add<Animation>("Bumper_Right", bumper.transform).gameObject.AddComponent<BumperCollider>();
            Build.Add<Animation>("Bumper_Left", bumper.transform).gameObject.AddComponent<BumperCollider>();
            materials.bumpers[i] = Host.Prefab(bumper);
        }
    }

    // The new-game options: rows 1-6 of player names, add and remove buttons for rows 2-6, 3 or 10 frames, start and back.
    public static void NewGameOptions() {
        GameObject contents = Build.Obj("GameOptionsContents");
        PlayerDAO dao = contents.AddComponent<PlayerDAO>();
        NewGameOptionsManager options = contents.AddComponent<NewGameOptionsManager>();
        NewGameOptionsStartButtonScript start = contents.AddComponent<NewGameOptionsStartButtonScript>();
        options.playerDAO = dao;
        options.genericSound = Build.Audio("GenericSound", contents.transform);
        options.genericSound.clip = (AudioClip)Resources.Load("Sounds/buttonGenericSound", typeof(AudioClip));

        options.spriteTexts = new List<SpriteText>();
        var rows = new GameObject[7, 4];   // per row: name field, its background, add button, remove button
        for (int i = 1; i <= GameManager.MaxPlayers; i++) {
            SpriteText field = Build.Text("GameOptionsSpriteText" + i, contents.transform, "Player " + i);
            options.spriteTexts.Add(field);
            if (i == 1) continue;
            rows[i, 0] = field.gameObject;
            rows[i, 1] = Build.Add<PackedSprite>("GameOptionsTextBG" + i, contents.transform).gameObject;
            rows[i, 2] = Build.Button("GameOptionsAddPlayerButton" + i, contents.transform, options, "AddPlayer" + i).gameObject;
            rows[i, 3] = Build.Button("GameOptionsRemovePlayerButton" + i, contents.transform, options, "RemovePlayer" + i).gameObject;
        }
        options.Player2 = rows[2, 0]; options.Player2TextBG = rows[2, 1]; options.AddPlayerButton2 = rows[2, 2]; options.RemovePlayerButton2 = rows[2, 3];
        options.Player3 = rows[3, 0]; options.Player3TextBG = rows[3, 1]; options.AddPlayerButton3 = rows[3, 2]; options.RemovePlayerButton3 = rows[3, 3];
        options.Player4 = rows[4, 0]; options.Player4TextBG = rows[4, 1]; options.AddPlayerButton4 = rows[4, 2]; options.RemovePlayerButton4 = rows[4, 3];
        options.Player5 = rows[5, 0]; options.Player5TextBG = rows[5, 1]; options.AddPlayerButton5 = rows[5, 2]; options.RemovePlayerButton5 = rows[5, 3];
        options.Player6 = rows[6, 0]; options.Player6TextBG = rows[6, 1]; options.AddPlayerButton6 = rows[6, 2]; options.RemovePlayerButton6 = rows[6, 3];

        UIRadioBtn three = Build.Control<UIRadioBtn>("GameOptions3FramesButton", contents.transform, null, null);
        UIRadioBtn ten = Build.Control<UIRadioBtn>("GameOptions10FramesButton", contents.transform, null, null);
        ten.Value = true;   // one player: the full game
        options.gameOptions3FramesButton = three.transform;
        options.gameOptions10FramesButton = ten.transform;

        start.gameOptionsPlayButton = Build.Button("GameOptionsPlayButton", contents.transform, start, "StartPlay").gameObject;
        Build.Button("GameOptionsBackButton", contents.transform, options, "ReturnToMainMenu");
    }
}
