/*
 * Gathers the names of the rows in play, saves them through PlayerDAO, sets the frame count and
 * builds the PlayerGroup for the game, then loads the loading scene. A row counts as in play when
 * its Add button can no longer be found.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewGameOptionsStartButtonScript : MonoBehaviour {
	List<string> _playerNames;
	public GameObject gameOptionsPlayButton;
	
	void Start() {
		_playerNames = new List<string>();
	}
	
	// Sets variables up for next scene before it is loaded (active on onClick event of Start Button)
	public void StartPlay ()
	{
		_playerNames.Clear();
		AddPlayer(1);
		for (int i = 2; i <= GameManager.MaxPlayers; i++)
		{
			// A missing Add button means row i is in play. For example, after AddPlayer3, Add
			// buttons 2 and 3 are inactive, so rows 2 and 3 join row 1.
			if (i > 1 && GameObject.Find("GameOptionsAddPlayerButton" + i) == null) {
				AddPlayer(i); // Add player i
			}
		}
		GameObject.Find("GameOptionsContents").GetComponent<PlayerDAO>().SavePlayersNames(_playerNames);
		
		GameObject framesButton = GameObject.Find("GameOptions3FramesButton");
		int framesTotal;
		if (framesButton.GetComponent<UIRadioBtn>().Value)
		{
			framesTotal = 3;
			GoogleAnalyticsFacade.trackEvent("Game Modes","Number of Frames", "3 frames game",1);
		}
		else
		{
			framesTotal = 10;
			GoogleAnalyticsFacade.trackEvent("Game Modes","Number of Frames", "10 frames game",1);
		}
		// PlayerGroup constructors read this static field, so it must be set before the group is
		// built below.
		PlayerGroup.actualLastFrame = framesTotal;

		Globals.Instance().thePlayerGroup = new PlayerGroup(_playerNames);
		GoogleAnalyticsFacade.trackEvent("Game Modes","Number of Players", _playerNames.Count + " player(s)",1);
		
		((AutoSpriteBase)gameOptionsPlayButton.GetComponent<UIButton>()).SetState(2); // Play down signal
		if (GameObject.Find("BgMusic") != null)
		{
			GameObject.Find("BgMusic").transform.audio.Stop(); // Stop BG Menu Music
		}
		
		MainLoadingScript.SceneToLoad = 0;
		Application.LoadLevel("LoadingScene");
	}
	
	/// <summary>
	/// An empty name is written back as "Player index", so the screen and the saved list agree.
	/// </summary>
	private void AddPlayer (int index)
	{
		string name = GameObject.Find("GameOptionsSpriteText" + index).GetComponent<SpriteText>().Text;
		if (Globals.Instance().IsNullOrWhiteSpace(name))
		{
			GameObject.Find("GameOptionsSpriteText" + index).GetComponent<SpriteText>().Text = name = "Player " + index;
		}
		_playerNames.Add (name);
	}
}
