using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the bowling scene: positioning, swing and throw, rolling, scoring and waiting for the next
/// ball, through GameState.
/// </summary>
public class GameManager : MonoBehaviour {

	public const int MaxPins = 10;
	public const int MaxPlayers = 6;

	/// <summary>
	/// The ball counts as off the lane, past the pins, beyond this z.
	/// </summary>
	private const float laneEndZ = 2f;
	private const float inputScaleZ = 1f;

	public static GameState CurrentState;
	public static bool Paused;
	public static bool ballOnGutter;
	public static bool BGMusicOff;

	public Transform ball;
	public ScoreManager scoreManager;
	public SoundManager SManager;
	public Transform hudPlayerNameOnHud;
	public Transform hudPopup;
	public Transform pauseButtons;

	public PinsManager pinsManager;
	public BigScreenManager bigScreenManager;
	public TutorialManager tutorialManager;
	public RatingDialog ratingDialog;
	public CoinsDialogMethods coinsDialogMethods;
	public PlayerNamesScript playerNamesScript;
	public PauseScript pauseScript;

	public bool shouldApplyRingEffect;
	public bool ShowingScore;
	public bool CalledChangeWaitingScene;
	public bool FirstTimeShowingGameOverScreen;

	private ThrowInput _throwInput;
	private PositionInput _positionInput;
	private BallSwinger _ballSwinger;

	private Vector3 _ballStartPosition;
	private int _pinsCounter;
	private int _strikeCounter;
	private bool _newRack;

	void Start () {
		Paused = false;
		_ballStartPosition = ball.position;

		_throwInput = new ThrowInput();
		_throwInput.inputScaleZ = inputScaleZ;
		_positionInput = new PositionInput();
		_positionInput.Start();
		_ballSwinger = new BallSwinger(ball, _throwInput);

		StartingParameters();
	}

	/// <summary>
	/// Sets up a new match: the active stage, the ball's material, a fresh rack and the ball at its
	/// start.
	/// </summary>
	public void StartingParameters() {
		GameObject stage = (GameObject)Instantiate(Materials.Instance.alleys[ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.StagesActive)[0]]);
		stage.name = "Stage";

		List<int> balls = ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.BallsActivated);
		ball.renderer.material = Materials.Instance.ballMaterials[balls[Random.Range(0, balls.Count)]];

		// A restart from the pause menu ends the pause before the rack (whose sounds it resumes) is rebuilt,
		// and hides the score card that ending the pause brings back while Waiting.
		if (Paused) {
			pauseScript.Unpausing();
			scoreManager.HideScoreHUD();
		}
		pinsManager.ResetPins();

		_strikeCounter = 0;
		ShowingScore = false;
		CalledChangeWaitingScene = false;
		FirstTimeShowingGameOverScreen = true;

		tutorialManager.StartingParameters();
		ResetBall();
	}

	void Update () {
		if (Paused || ShowingScore) {
			return;
		}

		switch (CurrentState) {
			case GameState.Positioning:
				Positioning();
				break;
			case GameState.Throwing:
				Throwing();
				break;
			case GameState.Rolling:
				SManager.BallRollingSound();
				if (ball.position.z > laneEndZ) {
					CurrentState = GameState.Scoring;
				}
				break;
			case GameState.Scoring:
				if (pinsManager.AllPinsStopped()) {
					Scoring();
				}
				break;
			case GameState.Waiting:
				if (Input.GetMouseButtonUp(0)) {
					Continue();
				}
				break;
		}
	}

	private void Positioning() {
		_positionInput.HasTouched();
		_positionInput.Update();
		ball.position = new Vector3(_ballStartPosition.x + _positionInput.BallX, ball.position.y, ball.position.z);

		_ballSwinger.BallSwinging();

		if (_ballSwinger.getState() == BallSwinger.BallSwingState.Descending) {
			_throwInput.Reset();
			CurrentState = GameState.Throwing;
		} else if (Input.GetMouseButtonUp(0)) {
			ResetBall();
		}
	}

	private void Throwing() {
		_throwInput.Update();
		_ballSwinger.ballSpeed = _throwInput.Velocity();
		// Once the swing is done the swinger would read the input again, so it runs only while descending.
		if (_ballSwinger.getState() == BallSwinger.BallSwingState.Descending) {
			_ballSwinger.BallSwinging();
		}

		if (_throwInput.HasFinished()) {
			Vector3 spin = _throwInput.Effect();
			bool isHook = Mathf.Abs(spin.z) >= TutorialManager.minAngularVelocityToHook;

			ball.rigidbody.velocity = _throwInput.Velocity();
			ball.rigidbody.angularVelocity = spin;
			shouldApplyRingEffect = isHook;
			SManager.ImpactSound();

			if (Globals.ShouldShowFullTutorial) {
				if (tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.DragUp)) {
					tutorialManager.NextState(false);
				} else if (tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.DragUpHookThrow)) {
					// A throw without enough spin repeats the hook part.
					tutorialManager.NextState(!isHook);
				}
			}

			CurrentState = GameState.Rolling;
		}
	}

	private void Scoring() {
		PlayerGroup playerGroup = Globals.Instance().thePlayerGroup;
		Frame frame = playerGroup.currentPlayer.currentFrame;

		_pinsCounter = 0;
		pinsManager.RemoveFallenPins();
		bool[] fallenPins = (bool[])pinsManager.fallenPins.Clone();
		frame.AddRoll(_pinsCounter, fallenPins);

		scoreManager.AddFrameToScrollList(playerGroup.currentFrame + 1);

		bigScreenManager.enteredPositionState = false;
		if (ballOnGutter && _pinsCounter == 0) {
			bigScreenManager.ChangeToGutter();
		} else {
			bigScreenManager.UpdateBigScreen(frame, fallenPins, _pinsCounter);
		}
		SManager.ScoringSound();

		// The rack is renewed with the next ball, so the big screen keeps this ball's pins.
		_newRack = playerGroup.PinsDropped(_pinsCounter, pinsManager.IsGoldenPin());

		ratingDialog.CheckToShowRateDialog();

		scoreManager.ShowScoreWithoutButtons();
		playerNamesScript.HidePlayerNames();
		Globals.Instance().ToggleChildren(true, scoreManager.pauseButton);
		CurrentState = GameState.Waiting;
	}

	/// <summary>
	/// The tap after a ball: the next ball, or the end of the game once.
	/// </summary>
	private void Continue() {
		PlayerGroup playerGroup = Globals.Instance().thePlayerGroup;

		if (playerGroup.ShouldChangeScene) {
			if (!CalledChangeWaitingScene) {
				CalledChangeWaitingScene = true;
				scoreManager.HideScoreHUD();
				bigScreenManager.ChangeToGameEnd();

				if (FirstTimeShowingGameOverScreen) {
					int coins = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString(), 0);
					PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), coins + playerGroup.IntTotalScore() + playerGroup.ExtraCoinsEarned);
					PlayerPrefs.Save();
				}
				coinsDialogMethods.ShowGameCoinsEarned();
			}
			return;
		}

		if (_newRack) {
			pinsManager.ResetPins();
		}
		scoreManager.HideScoreHUD();
		for (int i = 0; i < playerGroup.TotalPlayers; i++) {
			playerNamesScript.playerScores.transform.Find("Player" + (i + 1) + "Score").GetComponentInChildren<SpriteText>().Text =
				playerGroup.GetPlayerScore(i).ToString();
		}
		playerNamesScript.ShowPlayerNames();
		ResetBall();
	}

	private void ResetBall() {
		ball.position = _ballStartPosition;
		ball.rigidbody.velocity = Vector3.zero;
		ball.rigidbody.angularVelocity = Vector3.zero;

		_throwInput.Reset();
		_positionInput.ResetLastX();
		_ballSwinger.Reset();

		ballOnGutter = false;
		shouldApplyRingEffect = false;
		SManager.ChangedRollingSound = false;
		SManager.ChangedStrikeSound = false;
		SManager.PlayScoringSound = false;
		bigScreenManager.enteredPositionState = true;

		CurrentState = GameState.Positioning;
	}

	/// <summary>
	/// Called by PinsManager.RemoveFallenPins once for each fallen pin.
	/// </summary>
	public void AddPinsCounter() {
		_pinsCounter++;
	}

	public void IncreaseStrikeCounter() {
		_strikeCounter++;
	}

	public void ResetStrikeCounter() {
		_strikeCounter = 0;
	}
}
