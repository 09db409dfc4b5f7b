/*
 * Toggles the game between paused and running. Pausing sets the time scale to zero, pauses sounds
 * and shows the pause buttons; it hides the player name, the insta-bumper button, the score
 * display and any visible HUD popup. Unpausing reverses these steps. PauseCommand decides which
 * way to toggle, and PausePressed marks that the request came from the pause button itself.
 * _showingHudPopup records whether pausing hid a popup, so unpausing restores it only in that
 * case.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public GameManager gameManager;
	public SoundManager soundManager;
	public ConfirmResetListener confirmResetListener;
	
	private Vector3 _resumeButtonOriginalPosition;
	public Transform pauseButtons;
	public Transform instaBumperButton;
	
	private bool _showingHudPopup;
	
	/// <summary>
	/// Set by PausePressed and cleared by the next PauseCommand or Unpausing. So a pause-button
	/// press while the score screen is up only hides the score view and stays paused.
	/// </summary>
	public bool PauseButtonPressed;
	private bool _pauseTextPositioned;
	
	public Transform pauseButton;
	
	public Transform achievementButton;
	
	public bool PauseTextPositioned{
		get{ return _pauseTextPositioned; }
	}

	// Use this for initialization
	void Start () {
		_showingHudPopup = false;
		_pauseTextPositioned = false;
		PauseButtonPressed = false;
	}

	public void PausePressed(){
		PauseButtonPressed = true;
		PauseCommand();
	}
	
	/// <summary>
	/// Returns true when the game ends up paused or the score-screen case was handled, and false
	/// after unpausing. The time scale is the paused test: exactly 1 means running, and any other
	/// value is treated as paused.
	/// </summary>
	public bool PauseCommand(){
		soundManager.PlayButtonSound(SoundManager.buttonGenericSound);
		if(gameManager.scoreManager.ScoreCamera.active && GameManager.Paused){
				
			if(PauseButtonPressed) {
				PauseButtonPressed = false;
				gameManager.scoreManager.HideScoreHUD();
			}else{
				Unpausing();
			}
			
			return true;
		}
		
		if(Time.timeScale == 1){
			Pausing();
			return true;
			
		}else{
			Unpausing();
			return false;
		}
			
		
	}
	
	private void Pausing(){
		if(pauseButton != null){
			UIStateToggleBtn button = pauseButton.GetComponent<UIStateToggleBtn>();
			button.SetState(1);
		}
		GameManager.Paused = true;
		soundManager.PauseAllSounds();
		Time.timeScale = 0;
		Globals.Instance().ToggleChildren(true, pauseButtons);
		Globals.Instance().ToggleChildren(false, gameManager.hudPlayerNameOnHud);
		Globals.Instance().ToggleChildren(false, instaBumperButton);
		gameManager.scoreManager.HideScoreHUD();
		CheckIfShowingHudPopup();
	}
	
	public void Unpausing(){
		PauseButtonPressed = false;
		if(pauseButton != null){
			UIStateToggleBtn button = pauseButton.GetComponent<UIStateToggleBtn>();
			button.SetState(0);
		}
		GameManager.Paused = false;
		if(gameManager.SManager != null) {
			gameManager.SManager.ResumeAllSounds();
		}
		Time.timeScale = 1;
		
		if(GameManager.CurrentState.Equals(GameState.Waiting)) {
			gameManager.scoreManager.ShowScoreWithoutButtons();
			Globals.Instance().ToggleChildren(true, pauseButton);
		}
		
		Globals.Instance().ToggleChildren(false, pauseButtons);		
		// The insta-bumper button comes back only when the stored count is above zero; a missing
		// key reads as 0.
		if(PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 0) > 0) {
			Globals.Instance().ToggleChildren(true, instaBumperButton);
		}
		ShowHudPopupIfNeeded();
		
		gameManager.ShowingScore = false;
	}
	
	public void CheckIfShowingHudPopup(){
		if(gameManager.hudPopup.gameObject.active){
			Globals.Instance().ToggleChildren(false, gameManager.hudPopup);
			_showingHudPopup = true;
		}
	}
	
	public void ShowHudPopupIfNeeded(){
		if(_showingHudPopup){
			_showingHudPopup = false;
			Globals.Instance().ToggleChildren(true, gameManager.hudPopup);
		}
	}
	
	public void ReturnToMainMenu(){
		GoogleAnalyticsFacade.trackEvent("Game Aborted",
			"Number of Players",
			Globals.Instance().thePlayerGroup.TotalPlayers + " player(s)",
			Globals.Instance().thePlayerGroup.currentFrame);
		Globals.Instance().hasReseted = true;
		Globals.Instance().framesPlayed = 0;			
		confirmResetListener.ShowMenuDialog();
	}
	
	public void ReturnToPauseMenu() {
		if(GameManager.Paused) {
			PauseCommand();
			gameManager.ShowingScore = false;
			gameManager.scoreManager.HideScoreHUD();
		}
	}
	
	public void ShowAchievements() {
		Globals.Instance().openFeintWrapper.LaunchAchievements();
	}
	
	public void ShowLeaderboards() {
		Globals.Instance().openFeintWrapper.LaunchLeaderboards();
	}
}
