/*
 * Drives the bowling scoreboard, a scroll list with one column per frame and one row per player,
 * with rows named from "1". As listener of the player group, OnRowEnd and OnFrameEnd reveal a
 * player's rolls, strike or spare marks, running frame scores and the frame label.
 * AddFrameToScrollList adds columns on demand. The remaining methods switch the score cameras and
 * button groups together with the pause script.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour, IRowPlayedListener {
	
	public UIScrollList scoreScrollList;
	public GameManager gameManager;
	public GameObject ScoreCamera;
	public GameObject FrameCamera;
	public GameObject BottomBarCamera;
	public GameObject TapToContinueText;
	public Transform teamPointsBG;
	public GameObject PauseButtons; //pause menu
	public GameObject column;
	public GameObject lastColumn;
	public SpriteManager scoreSpriteManager;
	public Transform pauseButton;
	public PauseScript pauseScript;
	public Transform hudScoreButtons;
	public Transform hudGameOverScoreButtons;

	List<GameObject> _columns;
	int _playerIndex;
	public GameObject score;
	private bool ScoreTableIsHidden;
	/// <summary>
	/// Frames that already have a column; its count keeps AddFrameToScrollList from adding the same
	/// frame twice.
	/// </summary>
	List<int> _framesAdded;
	
	/// <summary>
	/// Vertical shift applied per unused player slot in SetScorePosition.
	/// </summary>
	float _yOffset = .921561f;

	void Start () {
		SetScorePosition();
		StartingParameters();
	}
	
	/// <summary>
	/// The flag is cleared just before the check, so the table is always hidden here; the
	/// team-total background is hidden as well.
	/// </summary>
	public void StartingParameters() {
		ScoreTableIsHidden = false;
		_framesAdded = new List<int>();
		scoreScrollList.ClearList(true);
		EditPlayerNames();
		Globals.Instance().thePlayerGroup.setListener(this);
		if (!ScoreTableIsHidden) {
				ScoreTableIsHidden = true;
				SetScoreHidden(true); }
		Globals.Instance().ToggleChildren(false, teamPointsBG);
	}

	/// <summary>
	/// True hides the inner sprites, false shows them. Row backgrounds are hidden regardless.
	/// </summary>
	public void SetScoreHidden(bool hide)
	{
		for(int i = 0; i < scoreScrollList.Count; i++)
		{   // Each row
			IUIListObject listItem = scoreScrollList.GetItem(i);
			for (int j = 0; j < listItem.transform.GetChildCount(); j++)
			{    // Each child of the row
				Transform childtransform = listItem.transform.GetChild(j);
				// Each direct child of a row must carry a PackedSprite. Grandchildren are tried as
				// PackedSprite, then as SpriteText, and anything else is only logged.
				childtransform.gameObject.GetComponent<PackedSprite>().Hide(true);
				for (int k = 0; k < childtransform.GetChildCount (); k++)
				{   // Each child of the child
					GameObject innergameobject = childtransform.GetChild(k).gameObject;
					
					PackedSprite sprite = innergameobject.GetComponent<PackedSprite>();
					
					if(sprite != null)
					{
						sprite.Hide(hide); continue;
					}
					
					SpriteText textsprite = innergameobject.GetComponent<SpriteText>();

					if(textsprite != null)
					{
						textsprite.Hide(hide); continue;
					}
					
					Debug.Log("Unknown component inside Score GameObject!");
				}
			}
		}
	}
	
	/// <summary>
	/// OnRowEnd and OnFrameEnd do the same work: they reveal this player's cell and the column's
	/// frame label.
	/// </summary>
	public void OnRowEnd(int index, int frame, int roll) {
		HideFrame(false, index, frame, roll);
		ShowFrameNumber(frame);
	}
	
	public void OnFrameEnd(int index, int frame, int roll) {
		HideFrame(false, index, frame, roll);
		ShowFrameNumber(frame);
	}
	
	private void ShowFrameNumber(int frame) {
		// The frame argument is used as the list item index, so that column must already exist.
		Transform item = scoreScrollList.GetItem(frame).transform.FindChild("frame_number");
		item.GetComponent<PackedSprite>().Hide(false);
		item.GetChild(0).GetComponent<SpriteText>().Hide(false);
	}
	
	/// <summary>
	/// The direction follows whether ScoreCamera is active; nothing happens during the full
	/// tutorial.
	/// </summary>
	public void ToggleScoreHUD() {
		
		if (!Globals.ShouldShowFullTutorial) {
			if (ScoreCamera.active) {
				Debug.Log("Leaving Score HUD");
				gameManager.ShowingScore = false;
				pauseScript.ShowHudPopupIfNeeded();
				gameManager.scoreManager.HideScoreHUD();
				Globals.Instance().ToggleChildren(true, pauseButton);
				pauseScript.Unpausing();
			} else {
				Debug.Log("Entering Score HUD");
				ShowPauseMenu();
				ShowScoreButtonHUD();
				gameManager.ShowingScore = true;
				pauseScript.CheckIfShowingHudPopup();
			}
			// Runs after either branch, so it overrides ShowScoreHUD turning the tap-to-continue
			// text on.
			TapToContinueText.active = false;
		}
	}
	
	public void ShowScoreButtonHUD() {
		ShowScoreHUD();
		// ShowScoreHUD has just hidden hudScoreButtons, so this call must come after it.
		Globals.Instance().ToggleChildren(true, hudScoreButtons);
		Globals.Instance().ToggleChildren(false, pauseButton);
		Globals.Instance().ToggleChildren(false, hudGameOverScoreButtons);
		Globals.Instance().ToggleChildren(false, PauseButtons.transform);
	}
	
	public void ShowScoreWithoutButtons() {
		ShowScoreHUD();
		Globals.Instance().ToggleChildren(false, hudScoreButtons);
		Globals.Instance().ToggleChildren(false, pauseButton);
		Globals.Instance().ToggleChildren(false, hudGameOverScoreButtons);
		Globals.Instance().ToggleChildren(false, PauseButtons.transform);
	}
	
	public void ShowPauseMenu() {
		Globals.Instance().ToggleChildren(true, PauseButtons.transform);
	}
	
	public void ShowScoreHUD() {
		ScoreCamera.active = true;
		FrameCamera.active = true;
		BottomBarCamera.active = true;
		TapToContinueText.active = true;
		Globals.Instance().ToggleChildren(false, hudScoreButtons);
		Globals.Instance().ToggleChildren(false, hudGameOverScoreButtons);
		// The team total appears only when the background is assigned and there is more than one
		// player.
		if (teamPointsBG != null) {
			if (Globals.Instance().thePlayerGroup.TotalPlayers > 1) {
				Debug.Log("Total team = " + Globals.Instance().thePlayerGroup.IntTotalScore());
				Globals.Instance().ToggleChildren(true, teamPointsBG);
				teamPointsBG.GetComponentInChildren<SpriteText>().Text = "team total: \n" + Globals.Instance().thePlayerGroup.IntTotalScore();
			} else {
				Globals.Instance().ToggleChildren(false, teamPointsBG);
			}
		}
	}
	
	public void ShowGameOverScoreHUD() {
		ScoreCamera.active = true;
		FrameCamera.active = true;
		BottomBarCamera.active = true;
		Globals.Instance().ToggleChildren(false, hudScoreButtons);
		Globals.Instance().ToggleChildren(true, hudGameOverScoreButtons);
	}
	
	public void HideScoreHUD() {
		ScoreCamera.active = false;
		FrameCamera.active = false;
		BottomBarCamera.active = false;
		TapToContinueText.active = false;
		Globals.Instance().ToggleChildren(false, hudScoreButtons);
		Globals.Instance().ToggleChildren(false, hudGameOverScoreButtons);
	}
	
	/// <summary>
	/// Applies the hide flag to the parent's PackedSprite and to each direct child that has a
	/// PackedSprite or SpriteText.
	/// </summary>
	private void ToggleFrameChildren(bool hide, Transform pParent) {

		pParent.GetComponent<PackedSprite>().Hide(hide);

		foreach (Transform t in pParent) {

			PackedSprite sprite = t.GetComponent<PackedSprite>();
			if (sprite != null) {
				sprite.Hide(hide); continue;
			}

			SpriteText textsprite = t.GetComponent<SpriteText>();
			if (textsprite != null) {
				textsprite.Hide(hide); continue;
			}

			Debug.Log("Unknown component inside Score GameObject!");
		}
	}

	/// <summary>
	/// Like SetScoreHidden, hide is passed straight to Hide. Player rows are children named
	/// from "1".
	/// </summary>
	private void HideFrame(bool hide, int playerIndex, int frame, int roll) {
		
		// Player 0's row is the child named "1".
		Transform currentTransform = scoreScrollList.GetItem(frame).transform.FindChild((playerIndex+1).ToString());
		Debug.Log("current player id: " + playerIndex + ", object name: " + currentTransform.name);

		currentTransform.GetComponent<PackedSprite>().Hide(hide);
		
		// Roll 1
		int firstRollPins = Globals.Instance().thePlayerGroup.GetFirstRollPins(playerIndex, frame);
		int secondRollPins = Globals.Instance().thePlayerGroup.GetSecondRollPins(playerIndex, frame);
		// If MaxPins is 10, a first roll of 10 shows the strike mark, while a first roll of 7
		// shows the number 7.
		if (firstRollPins == GameManager.MaxPins) {
			currentTransform.FindChild("strike").GetComponent<PackedSprite>().Hide(false);
		} else {
			SpriteText Roll1Txt = currentTransform.FindChild("roll01").GetComponent<SpriteText>() ;
			Roll1Txt.Hide(false);
			Roll1Txt.Text = Globals.Instance().thePlayerGroup.GetFirstRollPins(playerIndex, frame).ToString();
		}
		
		// Roll 2
		if (roll >= 1) {
			// roll counts from 0, so 1 means a second roll exists. A first roll of 7 then 3 shows
			// the spare mark; 10 then 10 shows the number 10, since a first-roll strike rules out
			// a spare.
			if (firstRollPins + secondRollPins == GameManager.MaxPins && firstRollPins != GameManager.MaxPins) {
				currentTransform.FindChild("spare").GetComponent<PackedSprite>().Hide(false);
			} else {
				SpriteText Roll2Txt = currentTransform.FindChild("roll02").GetComponent<SpriteText>() ;
				Roll2Txt.Hide(false);
				Roll2Txt.Text = Globals.Instance().thePlayerGroup.GetSecondRollPins(playerIndex, frame).ToString();
			}
		}
		
		// Roll 3
		if (roll >= 2) {
			int thirdRollPins = Globals.Instance().thePlayerGroup.GetThirdRollPins(playerIndex, frame);
			// The third roll shows its own strike mark only when that roll alone equals MaxPins.
			if (thirdRollPins == GameManager.MaxPins) {
				Debug.Log ("showing strike_roll3");
				currentTransform.FindChild("strike_roll3").GetComponent<PackedSprite>().Hide(false);
			} else {
				SpriteText Roll3Txt = currentTransform.FindChild("roll03").GetComponent<SpriteText>() ;
				Roll3Txt.Hide(false);
				Roll3Txt.Text = Globals.Instance().thePlayerGroup.GetThirdRollPins(playerIndex, frame).ToString();
			}
		}
		
		// Roll Scores
		for (int i = 0; i <= frame; i++) {

			// Rewrites this player's score in every column up to frame, so earlier totals pick up
			// any changed value; a score of -1 stays hidden.
			Transform nextFrame = scoreScrollList.GetItem(i).transform.FindChild((playerIndex+1).ToString());
			SpriteText scoreTxt = nextFrame.FindChild("frame_score").GetComponent<SpriteText>() ;
			int frameScore = Globals.Instance().thePlayerGroup.GetFrameScore(playerIndex, i);
			scoreTxt.Text = frameScore.ToString();

			if (frameScore != -1) {
				scoreTxt.Hide (false);
			} else {
				scoreTxt.Hide (true);
			}
		}
	}
	
	private void SetScorePosition() {
		// Moves the board down one _yOffset per unused player slot: with MaxPlayers 4 and 2
		// players the shift is 2 × .921561 = 1.843122.
		score.transform.position = new Vector3(score.transform.position.x, score.transform.position.y-_yOffset*(GameManager.MaxPlayers-Globals.Instance().thePlayerGroup.TotalPlayers), score.transform.position.z);
	}
	
	private void EditPlayerNames() {
		for (int i = 0; i < Globals.Instance().thePlayerGroup.TotalPlayers; i++) {
			// Needs scene objects named player_name_1 up to the player count.
			GameObject playerName = GameObject.Find("player_name_" + (i+1));
			playerName.GetComponentInChildren<SpriteText>().Text = Globals.Instance().thePlayerGroup.GetPlayerName(i);
		}
	}
	
	private void HideUnusedPlayerFields() {

		// Walks the empty slots from TotalPlayers to MaxPlayers - 1 and passes false to
		// ToggleFrameChildren, which makes their parts visible.
		for (int i = Globals.Instance().thePlayerGroup.TotalPlayers; i < GameManager.MaxPlayers; i++) {
			ToggleFrameChildren(false, (GameObject.Find("player_name_" + (i+1)).transform));
		}
	}

	public void AddFrameToScrollList(int frame) {
		if (_framesAdded == null) {
			Debug.Log("_framesAdded nulo!");
			_framesAdded = new List<int>();
		}
		// Adds a column only while fewer have been added than frame, so repeating a frame is
		// ignored. For example, an empty list and frame 1 adds a column, but a second call with 1
		// does not.
		if (_framesAdded.Count < frame) {
			// Frames below maxFrames use the column prefab; later ones use lastColumn.
			if (frame < Globals.Instance().thePlayerGroup.maxFrames) {
				GameObject newColumn = (GameObject)Instantiate(column);
				HideSprites(newColumn, true);
					newColumn.transform.FindChild("frame_number").GetComponentInChildren<SpriteText>().Text = frame.ToString();
				scoreScrollList.AddItem(newColumn);
			} else {
				GameObject newColumn = (GameObject)Instantiate(lastColumn);
				HideSprites(newColumn, true);
				newColumn.transform.Find("frame_number").GetComponentInChildren<SpriteText>().Text = frame.ToString();
				scoreScrollList.AddItem(newColumn);
			}
			_framesAdded.Add(frame);
			// End spacing grows with frame, to 1.5 at frame 3, and the list then scrolls to
			// position 1.
			scoreScrollList.extraEndSpacing = .5f*frame;
			scoreScrollList.ScrollListTo(1);
		}
	}
	
	/// <summary>
	/// Runs the same inner loop as SetScoreHidden for one new column, but leaves the row sprites
	/// themselves untouched.
	/// </summary>
	private void HideSprites(GameObject pColumn, bool pHide)
	{
		for(int j = 0; j < pColumn.transform.GetChildCount(); j++)
		{    // Each child of the row
			Transform childtransform = pColumn.transform.GetChild(j);
			for (int k = 0; k < childtransform.GetChildCount (); k++)
			{   // Each child of the child
				GameObject innergameobject = childtransform.GetChild(k).gameObject;
				
				PackedSprite sprite = innergameobject.GetComponent<PackedSprite>();
				
				if(sprite != null)
				{
					sprite.Hide(pHide); continue;
				}
				
				SpriteText textsprite = innergameobject.GetComponent<SpriteText>();
				
				if(textsprite != null)
				{
					textsprite.Hide(pHide); continue;
				}
				
				Debug.Log("Unknown component inside Score GameObject!");
			}
		}
	}
}
