/*
 * Runs the main menu. Start handles a golden pin notice and coin grant, keeps the screen awake,
 * moves the banner to the bottom, sets default prefs, and starts music, the mute toggle and an
 * analytics session. Play and Store buttons show the loading popup and load their scene at once.
 * Update can also load the chosen scene once 0.5 seconds pass after a pressed flag is set. Escape
 * quits.
 */
using UnityEngine;

public class MainMenuLogic : MonoBehaviour {
	
	public UIButton buttonPlay;
	public UIButton buttonStore;
	
	private UIStateToggleBtn soundButton;
	
	public Transform bgMusic;
	
	public AudioClip bgMenuMusic;
	
	public Transform loadingPopup;
	
	public Transform buttonLeaderboards;
	public Transform buttonAchievements;
	public Transform buttonMusic;
	public Transform buttonCredits;
	
	private bool _playButtonPressed;
	private bool _storeButtonPressed;
	private float _timeEllapsed;
	
	public Camera mainCamera;
	
	public GameObject goldenPinNoticeCamera;
	
	// Use this for initialization
	void Start () {
		
		// This applies to players whose FirstTimePlaying key is nonzero but whose
		// FirstTimePlaying1_2 key is still 0. If they own pin 6 and have not seen the notice, pin
		// 6 is removed from the unlocked and activated lists, 60000 coins are added and the notice
		// is shown. Either way the notice is marked shown, so the grant happens at most once.
		if(PlayerPrefs.GetInt(PlayerPrefsKeys.FirstTimePlaying.ToString()) != 0 && PlayerPrefs.GetInt(PlayerPrefsKeys.FirstTimePlaying1_2.ToString()) == 0) {
			if(ProductsManager.Instance.HasIndex(6, PlayerPrefsKeys.PinsUnlocked) && PlayerPrefs.GetInt(PlayerPrefsKeys.HasShownGoldenPinNotice.ToString()) == 0) {
				Globals.Instance().ToggleChildren(true, goldenPinNoticeCamera.transform);
				ProductsManager.Instance.RemoveIndex(6, PlayerPrefsKeys.PinsUnlocked);
				ProductsManager.Instance.RemoveIndex(6, PlayerPrefsKeys.PinsActivated);
				PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), (PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()) + 60000));
				PlayerPrefs.SetInt(PlayerPrefsKeys.HasShownGoldenPinNotice.ToString(), 1);
			}
			else {
				Globals.Instance().ToggleChildren(false, goldenPinNoticeCamera.transform);
				PlayerPrefs.SetInt(PlayerPrefsKeys.HasShownGoldenPinNotice.ToString(), 1);
			}
			
			PlayerPrefs.Save();
		}
		else {
			Globals.Instance().ToggleChildren(false, goldenPinNoticeCamera.transform);
			
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //Don't lock the screen!
		
		AdMobFacade.Instance.MoveToBottom();
		
		_playButtonPressed = false;
		_storeButtonPressed = false;
		_timeEllapsed = 0;
		
		ProductsManager.Instance.SetDefaultPlayerPrefsValues();
		
		InitSound();
		
		// The tracking id is picked by the Google Play build flag.
		GoogleAnalyticsFacade.startSession(Globals.ForGooglePlay ? "YOUR_GOOGLE_PLAY_TRACKING_ID" : "YOUR_TRACKING_ID", 300);
		
		// The loading popup starts hidden and is shown only just before a scene change.
		Globals.Instance().ToggleChildren(false, loadingPopup);
	}
	
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}	
		
		if(_playButtonPressed || _storeButtonPressed) {
			_timeEllapsed += Time.deltaTime;
		}
		
		if(_timeEllapsed >= 0.5f) {
			Globals.Instance().ToggleChildren(true, loadingPopup);
			if(_playButtonPressed) {
				Application.LoadLevel("New_Game_Options");
			}
			else if(_storeButtonPressed) {
				Application.LoadLevel("New_Store_Scene_Alrerix");
			}
		}
	}
	
	void ApertaBotao() {
		Debug.Log("Botao Apertado X" + Time.frameCount);
	}
	
	void OnApplicationQuit() {
		GoogleAnalyticsFacade.endSession();
	}
	
	void PushButtonPlay(){
		Globals.Instance().ToggleChildren(true, loadingPopup);
		Application.LoadLevel("New_Game_Options");
		buttonPlay.SetState(2);
	}
	
	void PushStoreButton(){
		Globals.Instance().ToggleChildren(true, loadingPopup);
		Application.LoadLevel("New_Store_Scene_Alrerix");
		buttonStore.SetState(2);
	}
	
	void InitSound() {
		// Music that is already playing is left alone, so returning to the menu does not restart
		// it.
		if(!BgMusic.Instance.transform.audio.isPlaying) {
			BgMusic.Instance.transform.audio.clip = bgMenuMusic;
			BgMusic.Instance.transform.audio.Play();
		}
		
		soundButton = GameObject.Find("SoundButton").GetComponent<UIStateToggleBtn>();
	
		
		// Only the stored True value mutes; any other value, including a missing key, leaves sound
		// on.
		bool isMute = PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString()) == (int)PlayerPrefsIntValues.True ? true : false;
		if(isMute) {
			AudioListener.volume = 0;
		}
		else {
			AudioListener.volume = 1;	
		}
				
		DontDestroyOnLoad(bgMusic);
		
		soundButton.SetToggleState(isMute ? UIState.OFF : UIState.ON);
		
		soundButton.SetValueChangedDelegate(MuteChangeState);
	}
	
	public void MuteChangeState(IUIObject obj) {
		// Each change is saved and applied to the listener volume at once; state numbers other
		// than ON and OFF do nothing.
		switch(soundButton.StateNum) {
		case UIState.ON:
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False); //0 - Som ativado
			PlayerPrefs.Save();
			AudioListener.volume = 1;
			break;
		case UIState.OFF:
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.True); //1 - Som desativado
			PlayerPrefs.Save();
			AudioListener.volume = 0;
			break;
		}
	}
	
	public void ChangeToCredits() {
		Application.LoadLevel("Credits_Scene");
	}
	
	public void LaunchLeaderboards(){
		Globals.Instance().openFeintWrapper.LaunchLeaderboards();
	}
	
	public void LaunchAchievements(){
		Globals.Instance().openFeintWrapper.LaunchAchievements();
	}
}
