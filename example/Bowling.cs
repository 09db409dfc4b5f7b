/*
 * Builds the bowling scene object by object and wires each script's fields to the objects it
 * needs, so the scripts are handed their partners instead of searching for them. Scene goes in
 * dependency order: the ball, lane and triggers, then the cameras and trails, the pin prefab and
 * its rack, and then GameManager. GameManager keeps receiving the screen, sound, tutorial, HUD,
 * score card, dialog and game-over parts as each is built. Small helpers build the repeated
 * pieces: trigger zones, tutorial animations, dialogs, score-card columns and their marks.
 * SpriteMark and BigScreenView run in LateUpdate and turn state left by the game scripts (sprite
 * hidden flags, BigScreenManager's state and pin count, the diagram planes' renderers) into text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The bowling scene, New_Bowling_Scene: the lane, ball, pins and cameras, the HUD, the pause menu,
// the score card, the dialogs, the game-over screen, the tutorial and the help pages, wired to the
// game's scripts. Start runs in creation order, so the pins (PinsManager) come before "Game Manager".
public static class Bowling {
    public static void Scene() {
        // The ball, the lane and what the ball can hit.
        GameObject ball = Build.Shape("Ball", null, 0, 0.4f, -18);
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody>();
        // Play's commands find the ball as the object named Ball that has a Collider, so this
        // component also tells it apart from any other object of that name.
        ball.AddComponent<Collider>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<BallSoundPlayer>();
        Transform lane = Build.Shape("Lane", null, 0, 0, -8).transform;
        lane.gameObject.AddComponent<Collider>();
        // Play's knock command looks up the first object tagged Floor and sends its collider to
        // each knocked pin as a trigger entry, so this tag and collider must stay.
        GameObject floor = Build.Obj("Floor", null, 0, -0.5f, 0.5f);
        floor.tag = "Floor";
        floor.AddComponent<Collider>().isTrigger = true;
        // Trigger returns the script, so the extra AudioSource goes on its object; the gutter sits
        // at x 0.5, the x that Play's gutter command moves the ball to before firing this trigger.
        Trigger<GutterColiderScript>("Gutter", 0.5f, 0, -8).gameObject.AddComponent<AudioSource>();
        // The pit lies at z 2.5, behind the rack, whose back row stands at z 0.9; Play's pit
        // command puts the ball at this object's position before firing its trigger.
        Trigger<PitColliderScript>("Pit", 0, 0, 2.5f).gameObject.AddComponent<AudioSource>();
        // Placed 0.2 up at z 0.45, halfway through the rack's depth of 0 to 0.9.
        Trigger<BallBetween2PinsCollider>("BallBetween2Pins", 0, 0.2f, 0.45f);
        GameObject deck = Build.Obj("PinDeck", null, 0, 0, 0.45f);   // the pins stand on it (TipCollision)
        deck.tag = "PinsHolder";
        deck.AddComponent<Collider>().isTrigger = true;
        // The shadow is a 0.3 by 0.3 sprite and is handed both the ball and the lane transforms.
        ShadowFollow shadow = Build.Add<ShadowFollow>("BallShadow");
        shadow.gameObject.AddComponent<PackedSprite>().SetSize(0.3f, 0.3f);
        shadow.ball = ball.transform;
        shadow.lane = lane;

        // Cameras: the main one follows the ball; the HUD camera carries the swipe trail.
        Camera main = Build.Camera("Main Camera", null, 0, 1.2f, -20.5f);
        main.tag = "MainCamera";
        main.gameObject.AddComponent<SmoothFollowCS>().target = ball.transform;
        // Kept at z -100, well apart from the lane objects.
        Build.Camera("HUDCamera", null, 0, 0, -100);
        Build.Add<TimedTrailRenderer>("HudTrail");

        // The hook trails ride on the ball; BallEffect bends the ball by the spin along the lane.
        Transform trails = Build.Obj("BallTrails", ball.transform).transform;
        Build.Shape("Trail1", trails, 0.1f);
        Build.Shape("Trail2", trails, -0.1f);
        Build.Shape("CenterTrail", trails);
        Build.Add<ParticleEmitter>("RingEffect", trails);
        trails.gameObject.AddComponent<BallTrail>().alphaMultiplier = 1;
        // The four lane parameters double at each step, from 0.0005 to 0.004.
        Build.Add<BallEffect>("BallEffect").laneParams = new[] { 0.0005f, 0.001f, 0.002f, 0.004f };

        // The rack: PinsManager keeps its ten children's poses (ids 0-9, head pin first) and
        // rebuilds pins from the prefab.
        GameObject pin = Build.Shape("Pin");
        pin.AddComponent<Rigidbody>();
        pin.AddComponent<Collider>();
        pin.AddComponent<TipCollision>();
        // The inner trigger sits 0.2 up the pin; Play's knock command finds this child by the name
        // internalCollider and sends it the ball's collider, so the name must stay.
        GameObject inner = Build.Obj("internalCollider", pin.transform, 0, 0.2f, 0);
        inner.AddComponent<AudioSource>();
        inner.AddComponent<Collider>().isTrigger = true;
        inner.AddComponent<PinColliderScript>();
        // Host.Prefab's result is not kept here; PinsManager.pinResource and the rack copies use
        // the pin object itself.
        Host.Prefab(pin);
        PinsManager pins = Build.Add<PinsManager>("Pins");
        pins.pinResource = pin;
        int id = 0;
        // Row r holds r + 1 pins, so four rows give ten, and id counts up across each row: row 0
        // is id 0 at (0, 0, 0), row 1 has ids 1 and 2 at x -0.15 and 0.15 and z 0.3, and row 3 has
        // ids 6 to 9 at x -0.45, -0.15, 0.15 and 0.45 and z 0.9.
        for (int row = 0; row < 4; row++)
            for (int k = 0; k <= row; k++, id++) {
                GameObject p = (GameObject)Object.Instantiate(pin);
                // (k - row / 2f) centres each row on x 0 with 0.3 between pins, and each row is
                // 0.3 further back; Pins sits at the origin, so world and local positions agree.
                p.transform.position = new Vector3((k - row / 2f) * 0.3f, 0, row * 0.3f);
                p.transform.parent = pins.transform;
                // id is advanced in the inner loop's step, so setId receives 0 to 9 in rack order.
                p.GetComponent<TipCollision>().setId(id);
            }

        // GameManager gets the ball and the pins now; the assignments below add the rest of its
        // partners as each part of the scene is built.
        GameManager game = Build.Add<GameManager>("Game Manager");
        game.ball = ball.transform;
        game.pinsManager = pins;

        // The big screen over the pins, and its pin diagram (lit pins standing, OFF pins fallen).
        BigScreenManager screen = Build.Shape("BigScreen", null, 0, 3, 4).AddComponent<BigScreenManager>();
        // These texture fields are plain indices 0 to 7; BigScreenView compares GetCurrentState
        // with them to choose its panel text, so they must stay distinct for each state to show
        // its own word.
        screen.strikeTexture = 0; screen.spareTexture = 1; screen.splitTexture = 2; screen.gutterTexture = 3;
        screen.numbersTexture = 4; screen.tripleStrikeTexture = 5; screen.gameEndTexture = 6; screen.idleTexture = 7;
        screen.colCount = 4; screen.rowCount = 8; screen.fps = 8;
        Transform screenPins = Build.Obj("Screen_Pins", screen.transform).transform;
        screenPins.gameObject.AddComponent<PinsOnScreenManager>();
        Transform screenPinsOff = Build.Obj("Screen_PinsOFF", screen.transform).transform;
        // Both sets use Plane1 to Plane10, numbered from 1 unlike the pin ids 0 to 9;
        // BigScreenView finds each plane by this name in both parents, and the OFF copies start
        // with their renderers off.
        for (int i = 1; i <= 10; i++) {
            Build.Shape("Plane" + i, screenPins);
            Build.Shape("Plane" + i, screenPinsOff).renderer.enabled = false;
        }
        // The view gets the screen, both plane sets, a panel text on the screen object itself and
        // a separate PinDiagram text.
        BigScreenView view = screen.gameObject.AddComponent<BigScreenView>();
        view.screen = screen;
        view.pinsOn = screenPins;
        view.pinsOff = screenPinsOff;
        view.panel = screen.gameObject.AddComponent<SpriteText>();
        view.diagram = Build.Text("PinDiagram", screen.transform);
        game.bigScreenManager = screen;

        // Sounds. The clips the scripts compare or measure are given; the rest start blank.
        SoundManager sound = Build.Add<SoundManager>("SoundManager");
        sound.ball = ball.transform;
        sound.ballAudio = ball.GetComponent<AudioSource>();
        sound.pinsManager = pins;
        sound.buttonSoundPlayer = Build.Audio("ButtonSound", sound.transform);
        sound.soundPlayer = Build.Audio("SoundPlayer", sound.transform).transform;
        sound.soundPlayer.audio.clip = (AudioClip)Resources.Load("Sounds/gameEndSound", typeof(AudioClip));
        sound.crowdSoundPlayer = Build.Audio("CrowdSound", sound.transform).transform;
        sound.announcer = Build.Audio("Announcer", sound.transform).transform;
        sound.laneAudio = Build.Audio("LaneSound", sound.transform);
        sound.bgAmbientSound = Build.Audio("AmbientSound", sound.transform);
        // Only the ambient player is set to loop.
        sound.bgAmbientSound.loop = true;
        sound.bgMusicPlayer1 = Build.Audio("GameMusic1", sound.transform);
        sound.bgMusicPlayer2 = Build.Audio("GameMusic2", sound.transform);
        game.SManager = sound;

        // The tutorial: its prompt (with the Skip button) and one looping animation per step.
        TutorialManager tutorial = Build.Camera("tutorialCamera").gameObject.AddComponent<TutorialManager>();
        tutorial.informationText = Build.Text("TutorialText", tutorial.transform).transform;
        // The Skip button is a child of the prompt text and calls SkipTutorial on the manager.
        Build.Button("SkipTutorial", tutorial.informationText, tutorial, "SkipTutorial");
        // Each field receives the parent transform that Animated returns, not the animated sprite
        // under it.
        tutorial.touchAnywhereOnTheScreenAnimation = Animated("TouchAnywhereAnimation", "tut_touch", tutorial.transform);
        tutorial.dragDownAnimation = Animated("DragDownAnimation", "tut_drag_down", tutorial.transform);
        tutorial.dragUpAnimation = Animated("DragUpAnimation", "tut_drag_up", tutorial.transform);
        tutorial.greatAnimation = Animated("GreatAnimation", "tut_great", tutorial.transform);
        tutorial.dragUpHookThrowAnimation = Animated("DragUpHookAnimation", "tut_drag_up_hook", tutorial.transform);
        tutorial.awesomeAnimation = Animated("AwesomeAnimation", "tut_awesome", tutorial.transform);
        game.tutorialManager = tutorial;

        // The HUD: pause toggle, insta-bumper with its count, player names and scores, a popup slot.
        PauseScript pause = Build.Add<PauseScript>("PauseScript");
        pause.gameManager = game;
        pause.soundManager = sound;
        game.pauseScript = pause;
        // The same pause toggle transform goes to PauseScript here and to ScoreManager and
        // HelpManager further down.
        UIStateToggleBtn pauseButton = Build.Control<UIStateToggleBtn>("PauseButton", null, pause, "PausePressed");
        pause.pauseButton = pauseButton.transform;
        BumperManager bumpers = Build.Add<BumperManager>("Bumpers");
        bumpers.gameObject.AddComponent<AudioSource>();
        bumpers.ball = ball.transform;
        // The count text is a child of the insta-bumper button, and the button's transform is
        // shared with PauseScript and HelpManager.
        bumpers.instaBumperButton = Build.Button("InstaBumper", null, bumpers, "InstaBumper").transform;
        bumpers.instaBumperNumber = Build.Text("InstaBumperCount", bumpers.instaBumperButton);
        pause.instaBumperButton = bumpers.instaBumperButton;

        PlayerNamesScript names = Build.Add<PlayerNamesScript>("PlayerNames");
        names.gameManager = game;
        names.pauseScript = pause;
        names.playerNames = Build.Obj("Names", names.transform);
        names.playerScores = Build.Obj("Scores", names.transform);
        // Makes one name text (p1, p2, ...) and one score text (Player1Score, Player2Score, ...)
        // per possible player, up to GameManager.MaxPlayers.
        for (int i = 1; i <= GameManager.MaxPlayers; i++) {
            Build.Text("p" + i, names.playerNames.transform);
            Build.Text("Player" + i + "Score", names.playerScores.transform);
        }
        names.hudPauseTransparentBG = Build.Add<PackedSprite>("PauseBackground", names.transform).gameObject;
        game.playerNamesScript = names;
        game.hudPlayerNameOnHud = names.transform;
        // The popup slot starts inactive; GameManager gets only its transform.
        GameObject popup = Build.Obj("HudPopup");
        popup.active = false;
        game.hudPopup = popup.transform;

        // The score card: the scroll list of frame columns (seen through ScoreCamera), the names
        // column, the team total, "tap to continue", and the buttons under the card.
        ScoreManager score = Build.Add<ScoreManager>("ScoreManager");
        score.gameManager = game;
        score.pauseScript = pause;
        score.pauseButton = pauseButton.transform;
        // Each of the three score cameras gets its own object, and the scroll list and team total
        // are children of ScoreCamera.
        score.ScoreCamera = Build.Camera("ScoreCamera").gameObject;
        score.FrameCamera = Build.Camera("FrameCamera").gameObject;
        score.BottomBarCamera = Build.Camera("BottomBarCamera").gameObject;
        score.scoreScrollList = Build.Add<UIScrollList>("ScoreList", score.ScoreCamera.transform);
        score.teamPointsBG = Build.Add<PackedSprite>("TeamPoints", score.ScoreCamera.transform).transform;
        Build.Text("TeamTotal", score.teamPointsBG);
        score.TapToContinueText = Build.Text("TapToContinue", null, "Tap to continue").gameObject;
        score.score = Build.Obj("Score");
        for (int i = 1; i <= GameManager.MaxPlayers; i++) Build.Text("player_name_" + i, score.score.transform);
        // Both column prefabs come from Column; only lastColumn has the third roll.
        score.column = Column("column", false);
        score.lastColumn = Column("lastColumn", true);
        // Deactivating ScoreCamera also takes the scroll list and team total under it out of the
        // hierarchy, so they need no separate step.
        foreach (GameObject hidden in new[] { score.ScoreCamera, score.FrameCamera, score.BottomBarCamera, score.TapToContinueText })
            hidden.active = false;
        game.scoreManager = score;

        // The pause menu (hidden until paused), with the sound and music toggles.
        Transform menu = Build.Obj("PauseMenu").transform;
        Build.Text("PausedText", menu, "Paused");
        Build.Button("Resume", menu, pause, "PauseCommand");
        Build.Button("ExitToMenu", menu, pause, "ReturnToMainMenu");
        Build.Button("ScoreCard", menu, score, "ToggleScoreHUD");
        Build.Button("Achievements", menu, pause, "ShowAchievements");
        pause.achievementButton = Build.Button("Leaderboards", menu, pause, "ShowLeaderboards").transform;
        sound.soundButton = Build.Control<UIStateToggleBtn>("Sound", menu, sound, "MuteChangeState");
        sound.bgSoundButton = Build.Control<UIStateToggleBtn>("Music", menu, sound, "BGMusicChangeState");
        sound.bgSoundButton.invokeOnPress = true;   // BGMusicChangeState reads the state before the tap steps it
        menu.gameObject.active = false;
        // PauseScript, GameManager and HelpManager take the menu as a Transform and ScoreManager
        // as a GameObject; all of them refer to the one object.
        pause.pauseButtons = menu;
        game.pauseButtons = menu;
        score.PauseButtons = menu.gameObject;
        // The score card's Back button has its own root, hidden here, and calls the same
        // ToggleScoreHUD as the menu's ScoreCard button.
        Transform scoreButtons = Build.Obj("ScoreButtons").transform;
        Build.Button("ScoreBack", scoreButtons, score, "ToggleScoreHUD");
        scoreButtons.gameObject.active = false;
        score.hudScoreButtons = scoreButtons;

        // The dialogs: restart / exit confirmation, and the coins earned at the end.
        ConfirmResetListener confirm = Build.Add<ConfirmResetListener>("ConfirmResetListener");
        confirm.gameManager = game;
        confirm.confirmResetDialog = Dialog("ConfirmDialog");
        pause.confirmResetListener = confirm;
        Build.Button("Restart", menu, confirm, "ShowDialog");
        // The coins dialog is built through Dialog in the same way as the confirm dialog.
        CoinsDialogMethods coins = Build.Add<CoinsDialogMethods>("CoinsDialogMethods");
        coins.gameManager = game;
        coins.coinsDialog = Dialog("CoinsDialog");
        game.coinsDialogMethods = coins;

        // The game-over screen: its children are shown by GameOverScreen.show.
        GameOverScreen over = Build.Add<GameOverScreen>("GameOverScreen");
        over.gameManager = game;
        over.scoreManager = score;
        over.confirmResetListener = confirm;
        over.GameOverCamera = Build.Camera("GameOverCamera", over.transform).gameObject;
        over.GameOverCamera.AddComponent<Animation>();
        GameOverLogic overLogic = over.GameOverCamera.AddComponent<GameOverLogic>();
        overLogic.gameEndSound = over.GameOverCamera.AddComponent<AudioSource>();
        overLogic.gameEndSound.clip = (AudioClip)Resources.Load("Sounds/gameEndSound", typeof(AudioClip));
        Build.Text("GameOverTitle", over.transform, "Game over");
        Build.Button("Menu", over.transform, over, "Menu");
        Build.Button("Rematch", over.transform, over, "Rematch");
        Build.Button("Score", over.transform, over, "Score");
        Build.Control<UIStateToggleBtn>("GameOverSound", over.transform, overLogic, "ToggleMusic");
        // At this point its children are the camera, the title, the three buttons and the sound
        // toggle, and each one is deactivated.
        foreach (Transform child in over.transform) child.gameObject.active = false;
        // The game-over score buttons have their own root, so the loop above does not reach them
        // and they are hidden separately.
        Transform overScoreButtons = Build.Obj("GameOverScoreButtons").transform;
        Build.Button("BackToGameOver", overScoreButtons, over, "ReturnToGameOverMenu");
        overScoreButtons.gameObject.active = false;
        score.hudGameOverScoreButtons = overScoreButtons;
        // The confirm listener, the coins dialog and the tutorial all get this same scene object
        // in their gameOverScreenPrefab field.
        confirm.gameOverScreenPrefab = over;
        coins.gameOverScreenPrefab = over;
        tutorial.gameOverScreenPrefab = over;

        // Help: pages 0 (welcome) and 1 (index, with the chapter buttons), then the chapters.
        HelpManager help = Build.Add<HelpManager>("HelpManager");
        help.help = Build.Obj("Help").transform;
        help.pauseButtons = menu;
        help.hudPauseButton = pauseButton.transform;
        help.instaBumperButton = bumpers.instaBumperButton;
        // The Help button is added to the pause menu and calls ToggleHelp; its label text, a child
        // of the button, is what HelpManager receives as helpText.
        help.helpText = Build.Text("HelpLabel", Build.Button("Help", menu, help, "ToggleHelp").transform, "Help").transform;
        // Page order matters: the welcome text is pages[0] and the index is pages[1], so the
        // chapters added below start at pages[2].
        help.pages = new List<Transform> {
            Build.Text("HelpWelcome", help.help, "How to play. Tap Next to turn the page.").transform,
            Build.Text("HelpIndexPage", help.help, "Index: tap a chapter.").transform,
        };
        string[] chapters = {
            "Aim: drag sideways before the throw to move the ball across the lane.",
            "Throw: drag down to swing the ball back, then drag up quickly to throw it.",
            "Hook: bend the end of your swipe to spin the ball into a hook.",
            "Score: a strike is all pins with the first ball, a spare all pins with two.",
            "Bumpers: an insta-bumper raises the bumpers for one throw.",
            "Golden pins: a golden rack pays its frame's score again as coins.",
            "Store: spend coins on balls, pins, alleys and music.",
        };
        help.chapters = new List<Transform>();
        // Each chapter page goes into both pages and chapters, so chapters[i] is pages[i + 2]; its
        // button goes on the index page and calls GoToChapter1 to GoToChapter7 by the chapter's
        // place in the array.
        for (int i = 0; i < chapters.Length; i++) {
            Transform page = Build.Text("HelpChapter" + (i + 1), help.help, chapters[i]).transform;
            help.pages.Add(page);
            help.chapters.Add(page);
            Build.Button("Chapter" + (i + 1), help.pages[1], help, "GoToChapter" + (i + 1));
        }
        // The navigation buttons are children of the Help root, and HelpClose calls the same
        // ToggleHelp as the menu's Help button.
        Build.Button("HelpNext", help.help, help, "NextPage");
        Build.Button("HelpPrevious", help.help, help, "PreviousPage");
        Build.Button("HelpIndex", help.help, help, "ShowIndex");
        Build.Button("HelpMail", help.help, help, "TalkToUs");
        Build.Button("HelpClose", help.help, help, "ToggleHelp");

        // The rating dialog and the golden pin spawner are made last, and only the rating dialog
        // is handed to GameManager.
        game.ratingDialog = Build.Add<RatingDialog>("RatingDialog");
        Build.Add<GoldenPinSpawnManager>("GoldenPinSpawnManager");
    }

    /// <summary>
    /// Builds a named object at the given position with a trigger collider and returns the added
    /// script, so a caller that needs the object goes through its gameObject.
    /// </summary>
    static T Trigger<T>(string name, float x, float y, float z) where T : MonoBehaviour {
        GameObject go = Build.Obj(name, null, x, y, z);
        go.AddComponent<Collider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    // A tutorial step's animation parent with one animated sprite.
    static Transform Animated(string name, string child, Transform parent) {
        // The parent is named for the step, for example TouchAnywhereAnimation; its one child,
        // named by child, carries the Animation and a PackedSprite, and the parent is what gets
        // returned.
        Transform t = Build.Obj(name, parent).transform;
        Build.Add<Animation>(child, t).gameObject.AddComponent<PackedSprite>();
        return t;
    }

    // A dialog as PurchaseDialog expects: Message, Button_Yes, Button_No, Button_Ok.
    static PurchaseDialog Dialog(string name) {
        PurchaseDialog dialog = Build.Add<PurchaseDialog>(name);
        // Both dialogs built here start as the YESNO type, though Button_Ok is built for them too.
        dialog.Dialog = PurchaseDialog.DialogTypeEnum.YESNO;
        Build.Text("Message", dialog.transform);
        Build.Button("Button_Yes", dialog.transform, dialog, "ButtonYes");
        Build.Button("Button_No", dialog.transform, dialog, "ButtonNo");
        Build.Button("Button_Ok", dialog.transform, dialog, "ButtonOk");
        return dialog;
    }

    // A score-card column prefab: the frame number, then a row per player ("1".."6") with the
    // marks, the rolls and the running total; the last column has a third roll.
    static GameObject Column(string name, bool last) {
        GameObject column = Build.Obj(name);
        // The frame number is a SpriteText named frame under a frame_number sprite.
        Build.Text("frame", Build.Add<PackedSprite>("frame_number", column.transform).transform);
        for (int i = 1; i <= GameManager.MaxPlayers; i++) {
            // Each player row is a sprite named by its number from 1 and holds, in order, the
            // strike and spare marks, the roll texts and frame_score.
            Transform row = Build.Add<PackedSprite>(i.ToString(), column.transform).transform;
            Mark("strike", row, "X");
            Mark("spare", row, "/");
            Build.Text("roll01", row);
            Build.Text("roll02", row);
            // Only the last column gets roll03 and a strike_roll3 mark, placed after roll02.
            if (last) {
                Build.Text("roll03", row);
                Mark("strike_roll3", row, "X");
            }
            Build.Text("frame_score", row);
        }
        // The column returned is the object Host.Prefab gives back for the built one.
        return Host.Prefab(column);
    }

    static void Mark(string name, Transform row, string text) {
        // Both the sprite and its text start hidden, so a mark shows nothing until a script
        // unhides the sprite; SpriteMark then shows the text from the next LateUpdate.
        PackedSprite sprite = Build.Add<PackedSprite>(name, row);
        sprite.Hide(true);
        sprite.gameObject.AddComponent<SpriteText>().Text = text;
        sprite.GetComponent<SpriteText>().Hide(true);
        sprite.gameObject.AddComponent<SpriteMark>();
    }
}

// The host's drawing of a mark sprite (a strike or spare box): its text shows while the sprite does.
public class SpriteMark : MonoBehaviour {
    /// <summary>
    /// LateUpdate runs after the frame's Update calls, so a sprite hidden or shown in Update has
    /// its text follow in the same frame.
    /// </summary>
    void LateUpdate() { GetComponent<SpriteText>().Hide(GetComponent<PackedSprite>().IsHidden()); }
}

// The host's drawing of the big screen's texture: the panel BigScreenManager shows (or the pin
// count), and the pin diagram, back row first, "." for a fallen pin.
public class BigScreenView : MonoBehaviour {
    public BigScreenManager screen;
    public Transform pinsOn, pinsOff;
    public SpriteText panel, diagram;
    /// <summary>
    /// The planes are numbered from 1: the back row, 7 to 10, is printed first and the head pin, 1,
    /// last.
    /// </summary>
    static readonly int[][] rows = { new[] { 7, 8, 9, 10 }, new[] { 4, 5, 6 }, new[] { 2, 3 }, new[] { 1 } };

    void LateUpdate() {
        // A fallen-pin count above zero wins over any state: with fallenPinsNumber 3 the panel
        // reads "3 pins" even in the strike state. Otherwise the state is matched in the order
        // strike, spare, split, gutter, triple strike, game end, and any other index, such as
        // numbers or idle, leaves the panel empty.
        int s = screen.GetCurrentState();
        panel.Text = screen.fallenPinsNumber > 0 ? screen.fallenPinsNumber + " pins"
            : s == screen.strikeTexture ? "STRIKE!" : s == screen.spareTexture ? "SPARE!" : s == screen.splitTexture ? "SPLIT!"
            : s == screen.gutterTexture ? "GUTTER!" : s == screen.tripleStrikeTexture ? "TURKEY!" : s == screen.gameEndTexture ? "GAME OVER" : "";
        // lit records whether any plane in either set is drawn; when none is, the diagram goes
        // blank instead of showing all dots.
        bool lit = false;
        // With pins 1 to 3 standing and the rest fallen, the text is ". . . .", ". . .", "2 3" and
        // "1", one row per line.
        diagram.Text = string.Join("\n", rows.Select(r => string.Join(" ", r.Select(n => {
            bool on = pinsOn.Find("Plane" + n).renderer.enabled;
            // The lambda sets lit as a side effect, and string.Join enumerates every row fully
            // before the check that follows, so lit is final when it is tested.
            lit |= on || pinsOff.Find("Plane" + n).renderer.enabled;
            return on ? n.ToString() : ".";
        }))));
        if (!lit) diagram.Text = "";
    }
}
