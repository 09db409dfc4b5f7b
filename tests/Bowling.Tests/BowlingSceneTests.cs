using System.Linq;
using UnityEngine;
using Xunit;

// The bowling scene, played from the menu by typed input, and the rules they rest on:
// ThrowInput's clamps, BallSwinger's states, TipCollision's fall rule, the rating dialog's once-only rule.
public class BowlingSceneTests {
    // A first run from the splash screen to a new game; options are typed on the new-game screen.
    static void StartGame(params string[] options) {
        Globals.goldenPinSpawnFrequency = 0;
        Globals.bumperModeActivated = false;
        Globals.HasDoubleCoins = false;
        GameManager.BGMusicOff = false;
        AchievementsManager.SplitFrame = false;
        Globals.Instance().framesPlayed = 0;
        if (AlertDialogFacade.Instance.IsOpen) AlertDialogFacade.Instance.Answer();
        Fresh.Start("Splash");
        Run("wait 1", "tap Play", "wait 1");
        Run(options);
        Run("tap GameOptionsPlayButton", "wait 1");
    }

    static void StartWithoutTutorial(params string[] options) {
        StartGame(options);
        Run("tap SkipTutorial", "wait 0.5");
    }

    static void Run(params string[] lines) {
        foreach (string line in lines) Play.Run(line);
    }

    static string Show() { return Play.Run("show"); }

    // A straight throw: drag down raises the ball, a fast drag up throws it, the release rolls it.
    static void Throw() { Run("down 240 200", "move 240 140 0.3", "move 240 500 0.2", "up"); }

    // A hook: the swipe bends right at its end.
    static void Hook() { Run("down 240 200", "move 240 140 0.3", "move 240 420 0.1", "move 260 520 0.2", "up"); }

    // One ball: throw, knock the pins (ids), let the ball reach the pit; the score card then shows.
    static void Ball(string pins) {
        Throw();
        if (pins != "") Run("knock " + pins);
        Run("wait 2.5");
    }

    static void Next() { Run("tap", "wait 0.2"); }

    const string All = "0 1 2 3 4 5 6 7 8 9";

    static Transform BallObject { get { return GameObject.Find("Ball").transform; } }
    static int PinsStanding { get { return GameObject.Find("Pins").transform.childCount; } }
    static AudioSource Sound(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }
    static string Clip(string name) { AudioSource a = Sound(name); return a.isPlaying ? a.clip.name : ""; }
    static bool Unlocked(AchievementIDs id) { return OpenFeintFacade.Achievements.Contains((int)id); }

    // A cell of the score card: frame column (from 1), player row (from 1), cell name; "" when hidden.
    static string Cell(int frame, int player, string cell) {
        var column = GameObject.Find("ScoreList").GetComponent<UIScrollList>().GetItem(frame - 1).transform;
        SpriteText text = column.Find(player + "/" + cell).GetComponent<SpriteText>();
        return text.IsHidden() ? "" : text.Text;
    }

    // Aim sideways, swing and throw by swipe, the ball rolls (and hooks), knocked pins are
    // counted, standing pins are re-spotted, a new turn gets a fresh rack.
    [Fact]
    public void ThrowRollsTheBallAndCountsTheKnockedPins() {
        StartWithoutTutorial();
        Run("down 240 200", "move 300 200 0.3");
        Assert.InRange(BallObject.position.x, 0.1f, 0.3f);
        float cameraZ = Camera.main.transform.position.z;
        Run("move 300 140 0.3", "move 300 500 0.2", "up");
        Assert.Equal(12f, BallObject.rigidbody.velocity.z, 3);
        Run("knock 0 1 2", "wait 1");
        Assert.True(Camera.main.transform.position.z > cameraZ + 5);
        Run("wait 1.5");
        Assert.Contains("BigScreen: 3 pins", Show());
        Assert.Equal("3", Cell(1, 1, "roll01"));
        Assert.Equal(7, PinsStanding);

        Next();
        Hook();
        float launchX = BallObject.rigidbody.velocity.x;
        Assert.True(BallObject.rigidbody.angularVelocity.z <= -TutorialManager.minAngularVelocityToHook);
        // The spin is the last third's sideways move (3.3 px, 1/27 in) times its duration (67 ms).
        Assert.Equal(-2.47f, BallObject.rigidbody.angularVelocity.z, 2);
        Run("knock 3 4 5 6 7 8 9", "wait 1");
        Assert.True(BallObject.rigidbody.velocity.x > launchX);
        Run("wait 1.5");
        Assert.Equal("/", Cell(1, 1, "spare"));
        Next();
        Assert.Equal(10, PinsStanding);
    }

    // Two players take turns frame by frame; the card shows marks, rolls, running totals and
    // the team total; the names are on the HUD and the card.
    [Fact]
    public void ScoreCardCountsTurnsMarksAndTotals() {
        StartWithoutTutorial("tap GameOptionsAddPlayerButton2", "type GameOptionsSpriteText1 Ann", "type GameOptionsSpriteText2 Bob",
            "tap GameOptions3FramesButton");
        Ball(All); Next();                                   // Ann: strike
        Ball("0 1 2 3 4 5 6"); Next(); Ball("7 8"); Next();  // Bob: 7, 2
        Assert.Equal("Ann", GameObject.Find("p1").GetComponent<SpriteText>().Text);
        Assert.Equal("Bob", GameObject.Find("p2").GetComponent<SpriteText>().Text);
        Ball("0 1 2 3 4"); Next(); Ball("5 6 7 8 9");        // Ann: 5, spare
        Assert.Equal("20", Cell(1, 1, "frame_score"));
        Assert.Equal("9", Cell(1, 2, "frame_score"));
        Assert.Equal("/", Cell(2, 1, "spare"));
        Assert.DoesNotContain("Player1Score", Show());       // the HUD is down under the card
        Next();
        Assert.Contains("Player1Score: 20", Show());         // and up again with the totals
        Assert.Null(GameObject.Find("p3"));                  // the empty slots stay hidden
        Run("tap PauseButton", "tap Resume");
        Ball(All); Next();                                   // Bob: strike
        Assert.Contains("  p1: Ann", Show());                // back after the pause
        Ball(All); Next(); Ball(All); Next(); Ball(All); Next();   // Ann: three strikes in the last frame
        Ball("0 1 2"); Next(); Ball("3 4 5 6");              // Bob: 3, 4
        Assert.Equal("X", Cell(3, 1, "strike"));
        Assert.Equal("X", Cell(3, 1, "strike_roll3"));
        Assert.Equal("70", Cell(3, 1, "frame_score"));
        Assert.Equal("X", Cell(2, 2, "strike"));
        Assert.Equal("26", Cell(2, 2, "frame_score"));
        Assert.Equal("4", Cell(3, 2, "roll02"));
        Assert.Equal("33", Cell(3, 2, "frame_score"));
        string screen = Show();
        Assert.Contains("TeamTotal: team total: / 103", screen);
        Assert.Contains("player_name_2: Bob", screen);
    }

    // The big screen's panels, pin count and pin diagram (the game-end panel: see the game-over menu).
    [Fact]
    public void BigScreenShowsPanelsCountAndPinDiagram() {
        StartWithoutTutorial();
        Ball("0 1 2 3 4 5 6");
        Assert.Contains("BigScreen: 7 pins", Show());
        Run("wait 6");
        Assert.Contains("PinDiagram: . 8 9 10 / . . . / . . / .", Show());
        Next(); Throw(); Run("gutter", "wait 2.5");
        Assert.Contains("BigScreen: GUTTER!", Show());
        Next(); Ball("0 1 2 3 4 5 7 8");
        Assert.Contains("BigScreen: SPLIT!", Show());
        Next(); Ball("6 9");
        Assert.Contains("BigScreen: SPARE!", Show());
        Next(); Ball(All);
        string strike = Show();
        Assert.Contains("BigScreen: STRIKE!", strike);
        Assert.DoesNotContain("PinDiagram", strike);         // no rack until the next ball
        Next(); Ball(All); Next(); Ball(All);
        Assert.Contains("BigScreen: TURKEY!", Show());
    }

    // Rolling, impact, pit, announcer and crowd sounds, the background music, all paused with
    // the game; the pause menu's sound and music toggles.
    [Fact]
    public void SoundsFollowTheThrowAndThePause() {
        StartWithoutTutorial();
        Run("wait 1");
        Assert.StartsWith("bgMusic", Clip("GameMusic2"));
        Throw();
        Assert.StartsWith("impactSound", Clip("LaneSound"));
        Run("wait 0.2");
        Assert.Equal("fastSound", Clip("Ball"));
        Run("tap PauseButton", "wait 0.5");
        Assert.Equal("", Clip("Ball"));
        Assert.Equal("", Clip("GameMusic2"));
        Run("tap Resume", "wait 0.2");
        Assert.Equal("fastSound", Clip("Ball"));
        Assert.StartsWith("bgMusic", Clip("GameMusic2"));
        Run("knock " + All);
        Assert.StartsWith("pinSound", Clip("internalCollider"));
        Run("pit");
        Assert.StartsWith("pitSound", Clip("Pit"));
        Run("wait 0.2");
        Assert.StartsWith("voiceStrike", Clip("Announcer"));
        Assert.StartsWith("strikeCrowdSound", Clip("CrowdSound"));
        Next(); Throw(); Run("gutter", "wait 0.2");
        Assert.StartsWith("gutterSound", Clip("Ball"));

        Run("tap PauseButton", "tap Sound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString()));
        Run("tap Sound", "tap Music");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(GameManager.BGMusicOff);
        Assert.Equal(0f, Sound("GameMusic2").volume);
    }

    // A golden rack pays its frames' score again as coins; the coins are credited and shown,
    // the score submitted; No goes to the store.
    [Fact]
    public void GoldenRacksPayExtraCoinsAtTheEnd() {
        StartGame("tap GameOptions3FramesButton");
        Globals.goldenPinSpawnFrequency = 1;
        Run("tap SkipTutorial", "wait 0.5");
        Assert.Equal("Pin40", GameObject.Find("Pins").transform.GetChild(0).renderer.material.name);
        for (int i = 0; i < 5; i++) { Ball(All); Next(); }
        string screen = Show();
        Assert.Contains("Message: You earned / 180", screen);
        Assert.Contains("scores submitted: 1101217: 90", screen);
        Assert.Equal(180, PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()));
        Run("tap Button_No", "wait 1");
        Assert.Equal("New_Store_Scene_Alrerix", Application.loadedLevelName);
    }

    // The game-over menu: Score (card, then back), Rematch (through the confirm dialog while
    // paused, straight otherwise), Menu.
    [Fact]
    public void GameOverOffersScoreRematchAndMenu() {
        StartWithoutTutorial("tap GameOptions3FramesButton");
        for (int i = 0; i < 5; i++) { Ball(All); Next(); }
        Run("tap Button_Yes");
        string over = Show();
        Assert.Contains("BigScreen: GAME OVER", over);
        Assert.Contains("Menu, Rematch, Score", over);
        Assert.True(Sound("GameOverCamera").isPlaying);      // the end sound, not muted
        Run("tap Score");
        Assert.Equal("90", Cell(3, 1, "frame_score"));
        Assert.Contains("BackToGameOver", Show());
        Run("tap BackToGameOver", "tap PauseButton", "tap Rematch");
        Assert.Contains("Message: Do you want to Restart this match?", Show());
        Run("tap Button_Yes");
        Assert.Equal(0, Globals.Instance().thePlayerGroup.IntTotalScore());
        Assert.DoesNotContain("Rematch", Show());
        Ball("0 1 2");                                       // the restart ended the pause
        string restarted = Show();
        Assert.Contains("BigScreen: 3 pins", restarted);
        Assert.Contains("PauseButton (state 0)", restarted);
        Next(); Ball("3 4 5 6 7 8 9"); Next();

        for (int i = 0; i < 4; i++) { Ball(All); Next(); }
        Run("tap Button_Yes", "tap Rematch");
        Assert.Equal(GameState.Positioning, GameManager.CurrentState);
        for (int i = 0; i < 5; i++) { Ball(All); Next(); }
        Run("tap Button_Yes", "tap Menu", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // Pause stops time and shows the pause menu; the score card from the pause menu; the
    // OpenFeint buttons; restart and exit ask first.
    [Fact]
    public void PauseStopsTheGameAndOffersItsMenu() {
        StartWithoutTutorial();
        Ball(All); Next();
        Throw();
        Run("tap PauseButton");
        float z = BallObject.position.z;
        Run("wait 1");
        Assert.Equal(z, BallObject.position.z);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("PausedText: Paused", Show());
        Run("tap ScoreCard");
        Assert.Equal("X", Cell(1, 1, "strike"));
        Run("tap ScoreBack", "wait 0.5");
        Assert.True(BallObject.position.z > z);

        Run("tap PauseButton", "tap Achievements", "tap Leaderboards", "tap Restart");
        string dialog = Show();
        Assert.Contains("Message: Do you want to Restart this match?", dialog);
        Assert.Contains("OpenFeint opened: achievements; leaderboards", dialog);
        Run("tap Button_Yes");
        Ball("0 1 2");                                       // the restart ended the pause
        string restarted = Show();
        Assert.Contains("BigScreen: 3 pins", restarted);
        Assert.Contains("PauseButton (state 0)", restarted);
        Run("tap PauseButton", "tap Restart", "tap Button_Yes");   // while the card is up
        Assert.DoesNotContain("TapToContinue", Show());
        Ball("0 1 2 3");
        Assert.Contains("BigScreen: 4 pins", Show());
        Run("tap PauseButton", "tap Restart", "tap Button_No", "tap ExitToMenu");
        Assert.Contains("Message: Do you want to exit to the main menu?", Show());
        Run("tap Button_Yes", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // Help pages: open, next and previous, the index and its chapters, the mail link, close.
    [Fact]
    public void HelpPagesTurnAndClose() {
        StartWithoutTutorial();
        Run("tap PauseButton", "tap Help");
        Assert.Contains("HelpWelcome:", Show());
        Run("tap HelpNext");
        Assert.Contains("HelpIndexPage:", Show());
        Run("tap Chapter3");
        Assert.Contains("HelpChapter3:", Show());
        Run("tap HelpNext");
        Assert.Contains("HelpChapter4:", Show());
        Run("tap HelpPrevious", "tap HelpPrevious");
        Assert.Contains("HelpChapter2:", Show());
        Run("tap HelpIndex");
        Assert.Contains("Chapter7", Show());
        Run("tap HelpNext");
        Assert.Contains("HelpChapter1:", Show());
        Run("tap HelpMail", "tap HelpClose");
        Assert.Contains("mailto:support@game-studio.example", Host.OpenedUrls.Single());
        string screen = Show();
        Assert.DoesNotContain("HelpChapter", screen);
        Assert.DoesNotContain("HelpClose", screen);
        Assert.Contains("Resume", screen);
    }

    // The first run guides a straight throw, then a hook (a straight one repeats the hook
    // part), then restarts the match.
    [Fact]
    public void FirstRunTutorialGuidesStraightAndHookThrows() {
        StartGame();
        Assert.Contains("TutorialText: Touch anywhere on the screen", Show());
        Run("tap", "down 240 200");
        Assert.Contains("TutorialText: Drag down", Show());
        Run("move 240 140 0.3", "move 240 500 0.2", "up");
        Assert.Contains("TutorialText: Drag up to throw", Show());
        Run("wait 2.5");
        Next();
        Assert.Contains("TutorialText: Now let`s try a hook throw:", Show());
        Run("wait 3");
        Assert.Contains("TutorialText: Touch anywhere on the screen", Show());
        Throw(); Run("wait 2.5"); Next();
        Assert.Equal(TutorialManager.TutorialState.TouchAnywhere2, GameObject.Find("tutorialCamera").GetComponent<TutorialManager>().CurrentState);
        Hook();
        Assert.Contains("TutorialText: Drag up in a curve to throw a hook ball", Show());
        Run("wait 2.5");
        Next();
        Assert.Contains("TutorialText: That`s it! Now get bowling!", Show());
        Run("wait 3.5");
        Assert.False(Globals.ShouldShowFullTutorial);
        Assert.DoesNotContain("TutorialText", Show());
        Ball("0");
        Assert.Equal("1", Cell(1, 1, "roll01"));
    }

    // Skip ends the tutorial at once and starts the match.
    [Fact]
    public void SkipEndsTheTutorial() {
        StartGame();
        Run("tap SkipTutorial", "wait 0.2");
        Assert.False(Globals.ShouldShowFullTutorial);
        Assert.DoesNotContain("TutorialText", Show());
    }

    // Insta-bumper uses (count shown, one a throw, button hidden at zero), and bumper mode.
    [Fact]
    public void InstaBumperSpendsOneUseAThrowAndBumperModeKeepsBumpersUp() {
        StartGame();
        PlayerPrefs.SetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 2);
        Run("load LoadingScene", "wait 1", "tap SkipTutorial", "wait 0.5");
        Assert.Contains("InstaBumperCount: x2", Show());
        Run("tap InstaBumper", "tap InstaBumper");
        Assert.Contains("InstaBumperCount: x1", Show());
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString()));
        Assert.Equal(1f, Mathf.Abs(GameObject.Find("Bumper_Right").transform.rotation.x), 3);   // lowered

        PlayerPrefs.SetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 1);
        Run("load LoadingScene", "wait 1", "tap InstaBumper");
        string screen = Show();
        Assert.DoesNotContain("InstaBumper", screen);
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString()));

        Globals.bumperModeActivated = true;
        PlayerPrefs.SetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 1);
        Run("load LoadingScene", "wait 1", "tap InstaBumper");
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString()));
        Assert.Equal(0f, GameObject.Find("Bumper_Right").transform.rotation.x, 3);   // up
        Throw(); Run("gutter");                                                     // the bumper bounces the ball back
        Assert.False(GameManager.ballOnGutter);
        Run("wait 2.5");
        Assert.DoesNotContain("GUTTER!", Show());
    }

    // After ten frames of a one-player game the rating dialog asks once; YES is saved.
    [Fact]
    public void RatingDialogAsksAfterTenFrames() {
        StartWithoutTutorial();
        for (int i = 0; i < 11; i++) { Ball(All); Next(); }
        Assert.False(AlertDialogFacade.Instance.IsOpen);
        Ball(All);
        Assert.Contains("dialog: Having fun? Please rate us!!", Show());
        Run("answer YES");
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.Rated.ToString()));
        Assert.Contains("Single Player Mode/Rating/YES/1", GoogleAnalyticsFacade.Events);
    }

    // The achievements a game unlocks: strikes, first-frame strike, hook, turkey, gutter,
    // single-pin frame, spare, split cleared, ball between two pins.
    [Fact]
    public void AchievementsUnlockFromPlay() {
        StartWithoutTutorial();
        Ball(All); Next(); Ball(All); Next(); Ball(All); Next();
        Throw(); Run("gutter", "wait 2.5"); Next(); Ball("0"); Next();
        Ball("0 1 2 3 4 5 7 8"); Next();
        Throw(); Run("knock 6 9", "between", "wait 2.5");
        foreach (AchievementIDs id in new[] { AchievementIDs.OneStrike, AchievementIDs.FirstFrameStrike, AchievementIDs.HookThrow,
                AchievementIDs.ThreeStrikesInARow, AchievementIDs.Gutter, AchievementIDs.OneSinglePinFrame, AchievementIDs.OneSpare,
                AchievementIDs.ClearOneSplit, AchievementIDs.OneBallBetween2Pins })
            Assert.True(Unlocked(id), id.ToString());
        Assert.Equal(3, PlayerPrefs.GetInt(Achievements.StrikeCounter.ToString()));
    }

    // ThrowInput: the ball's speed is clamped to 3..12 and its spin's x to 2..6.
    [Fact]
    public void ThrowSpeedAndSpinAreClamped() {
        StartWithoutTutorial();
        Run("down 240 200", "move 240 140 0.3", "move 240 800 0.3", "up");
        Assert.Equal(12f, BallObject.rigidbody.velocity.magnitude, 3);
        Assert.Equal(6f, BallObject.rigidbody.angularVelocity.x, 3);
        Run("pit", "wait 0.2");
        Next();
        Run("down 240 200", "move 240 140 0.3", "move 240 200 0.033", "move 240 212 0.3", "up");
        Assert.Equal(3f, BallObject.rigidbody.velocity.magnitude, 3);
        Assert.Equal(2f, BallObject.rigidbody.angularVelocity.x, 3);
    }

    // BallSwinger: a drag down raises the ball (no higher than its limit), a slow drag up does not
    // throw, a release without a throw puts the ball back, a fast drag up throws.
    [Fact]
    public void SwingRaisesTheBallAndOnlyAFastDragUpThrows() {
        StartWithoutTutorial();
        Run("down 240 400", "move 240 340 0.3");
        Assert.InRange(BallObject.position.y, 1.0f, 1.1f);
        Run("move 240 100 0.5");
        Assert.InRange(BallObject.position.y, 1.0f, 1.1f);
        Run("move 240 140 1");
        Assert.Equal(GameState.Positioning, GameManager.CurrentState);
        Run("up", "wait 0.1");
        Assert.Equal(new Vector3(0, 0.4f, -18), BallObject.position);
        Run("down 240 200", "move 240 140 0.3", "move 240 200 0.033");
        Assert.Equal(GameState.Throwing, GameManager.CurrentState);
    }

    // TipCollision: a pin counts as fallen only with two signs (tilted and on the floor, or tilted and
    // off its deck); one sign alone leaves it standing.
    [Fact]
    public void APinFallsOnlyWithTwoSigns() {
        StartWithoutTutorial();
        TipCollision[] pins = GameObject.Find("Pins").transform.Cast<Transform>().Select(t => t.GetComponent<TipCollision>())
            .OrderBy(p => p.getId()).ToArray();
        Collider floor = GameObject.Find("Floor").GetComponent<Collider>();
        Collider deck = GameObject.Find("PinDeck").GetComponent<Collider>();
        Throw();
        pins[0].SendMessage("OnTriggerEnter", floor);                           // floor only
        pins[4].transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));   // tilted only
        pins[7].transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        pins[7].SendMessage("OnTriggerExit", deck);                             // tilted, off the deck
        Assert.False(pins[4].hasAlreadyFallen());                               // asked twice, still one sign
        Run("knock 9", "wait 2.5");
        Assert.Equal("2", Cell(1, 1, "roll01"));
        Assert.Equal(8, PinsStanding);
    }

    // RatingDialog: asked again after LATER, never after NO, never with two players.
    [Fact]
    public void RatingDialogAsksOnlyOnce() {
        StartWithoutTutorial();
        RatingDialog rating = GameObject.Find("RatingDialog").GetComponent<RatingDialog>();
        Globals.Instance().framesPlayed = 10;
        rating.CheckToShowRateDialog();
        Assert.True(AlertDialogFacade.Instance.IsOpen);
        Run("answer LATER");
        rating.CheckToShowRateDialog();
        Assert.True(AlertDialogFacade.Instance.IsOpen);
        Run("answer NO");
        rating.CheckToShowRateDialog();
        Assert.False(AlertDialogFacade.Instance.IsOpen);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.Rated.ToString()));

        StartWithoutTutorial("tap GameOptionsAddPlayerButton2");
        PlayerPrefs.SetInt(PlayerPrefsKeys.Rated.ToString(), 0);
        Globals.Instance().framesPlayed = 10;
        GameObject.Find("RatingDialog").GetComponent<RatingDialog>().CheckToShowRateDialog();
        Assert.False(AlertDialogFacade.Instance.IsOpen);
    }
}
