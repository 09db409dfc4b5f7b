/*
 * Drives the new-game options screen. Player rows 2 to 6 start hidden. Each Add button shows its
 * own row and every row above it, while each Remove button hides only its own row. The first time
 * an Add method of a given number runs, PlayerDAO fills in that row's saved name. The frame radio
 * buttons follow the player count: any Add from 3 to 6 selects the 3-frame option, and dropping to
 * two rows or fewer selects the 10-frame option. Every frame, empty name fields get a default
 * label, and Escape returns to the main menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NewGameOptionsManager : MonoBehaviour {
	/// <summary>
	/// Add buttons, one per row. The Add for row N hides its own button and the Add buttons of
	/// every lower-numbered row, using each button's own active flag.
	/// </summary>
	public GameObject AddPlayerButton2;
	public GameObject AddPlayerButton3;
	public GameObject AddPlayerButton4;
	public GameObject AddPlayerButton5;
	public GameObject AddPlayerButton6;
	
	/// <summary>
	/// Remove buttons are shown and hidden through ToggleChildren on their transform, not through
	/// their active flag like the Add buttons.
	/// </summary>
	public GameObject RemovePlayerButton2;
	public GameObject RemovePlayerButton3;
	public GameObject RemovePlayerButton4;
	public GameObject RemovePlayerButton5;
	public GameObject RemovePlayerButton6;
	
	/// <summary>
	/// Row roots for players 2 to 6. ShownPlayers counts a row when this object's active flag is
	/// set.
	/// </summary>
	public GameObject Player2;
	public GameObject Player3;
	public GameObject Player4;
	public GameObject Player5;
	public GameObject Player6;
	
	public GameObject Player2TextBG;
	public GameObject Player3TextBG;
	public GameObject Player4TextBG;
	public GameObject Player5TextBG;
	public GameObject Player6TextBG;

	public PlayerDAO playerDAO;

	/// <summary>
	/// Start sets all of these to true. Each flag is cleared only by the Add method of the same
	/// number, which then loads that row's saved name. Rows shown as a side effect of a higher Add
	/// keep their flag.
	/// </summary>
	private bool _firstClicked2 = false;
	private bool _firstClicked3 = false;
	private bool _firstClicked4 = false;
	private bool _firstClicked5 = false;
	private bool _firstClicked6 = false;
	
	public AudioSource genericSound;
	
	private bool _isFrameChooseable = false;
	public Transform gameOptions3FramesButton;
	public Transform gameOptions10FramesButton;
	public List<SpriteText> spriteTexts;

	/// <summary>
	/// Row count including row 1. Add methods recompute it from the shown rows, while Remove
	/// methods decrement it by one. It decides when the 10-frame option is selected again.
	/// </summary>
	private int _totalPlayers;

	// Use this for initialization
	void Start ()
	{
		// Hides every optional row, its name background and its Remove button, so the screen opens
		// with only player 1.
		Globals.Instance().ToggleChildren(false, Player2.transform);
		Globals.Instance().ToggleChildren(false, Player3.transform);
		Globals.Instance().ToggleChildren(false, Player4.transform);
		Globals.Instance().ToggleChildren(false, Player5.transform);
		Globals.Instance().ToggleChildren(false, Player6.transform);
		Globals.Instance().ToggleChildren(false, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(false, Player3TextBG.transform);
		Globals.Instance().ToggleChildren(false, Player4TextBG.transform);
		Globals.Instance().ToggleChildren(false, Player5TextBG.transform);
		Globals.Instance().ToggleChildren(false, Player6TextBG.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton3.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton4.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton5.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton6.transform);

		// Arms the first-click flags so that the first call of each Add method pulls in a saved
		// name.
		_firstClicked2 = _firstClicked3 = _firstClicked4 = _firstClicked5 = _firstClicked6 = true;

		// Only row 1 is shown at this point.
		_totalPlayers = 1;
		Globals.Instance().BRAVERIAAdsRegisterInstall();
	}

	void Update() {
		// Runs every frame, so a name field the user empties gets its default label back on the
		// next frame.
		CheckTextFields();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ReturnToMainMenu(); 
		}
	}

	public void AddPlayer2 ()
	{
		genericSound.audio.Play();
		// The Add button is hidden through its active flag, while the row pieces are shown through
		// ToggleChildren.
		AddPlayerButton2.active = false;
		Globals.Instance().ToggleChildren(true, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(true, Player2.transform);
		// Only the first call loads a saved name. LoadSpecificPlayerName leaves the text alone
		// when fewer names were saved.
		if (_firstClicked2) {
			_firstClicked2 = false;
			playerDAO.LoadSpecificPlayerName(2); // Loads player 2 name
		}
		// Recounts the shown rows instead of incrementing, since higher rows may already be shown.
		_totalPlayers = ShownPlayers();
	}
	
	public void AddPlayer3 ()
	{
		genericSound.audio.Play();
		// Adding row 3 also shows row 2 and hides its Add button, even if row 2 was removed
		// earlier.
		AddPlayerButton2.active = AddPlayerButton3.active = false;
		Globals.Instance().ToggleChildren(true, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player3TextBG.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton3.transform);
		Globals.Instance().ToggleChildren(true, Player2.transform);
		Globals.Instance().ToggleChildren(true, Player3.transform);
		// Only row 3's flag is used here. Row 2, shown as a side effect, keeps its flag and still
		// loads its saved name on a later AddPlayer2 call.
		if (_firstClicked3) {
			_firstClicked3 = false;
			playerDAO.LoadSpecificPlayerName(3); // Loads player 3 name
		}
		_totalPlayers = ShownPlayers();
		// Three or more rows select the 3-frame option.
		gameOptions3FramesButton.GetComponent<UIRadioBtn>().Value = true;
	}
	
	/// <summary>
	/// Same pattern as AddPlayer3, extended to rows 2 through 4.
	/// </summary>
	public void AddPlayer4 ()
	{
		genericSound.audio.Play();
		AddPlayerButton2.active = AddPlayerButton3.active = AddPlayerButton4.active = false;
		Globals.Instance().ToggleChildren(true, Player2.transform);
		Globals.Instance().ToggleChildren(true, Player3.transform);
		Globals.Instance().ToggleChildren(true, Player4.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton3.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton4.transform);
		Globals.Instance().ToggleChildren(true, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player3TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player4TextBG.transform);
		if (_firstClicked4) {
			_firstClicked4 = false;
			playerDAO.LoadSpecificPlayerName(4); // Loads player 4 name
		}
		_totalPlayers = ShownPlayers();
		gameOptions3FramesButton.GetComponent<UIRadioBtn>().Value = true;
	}
	
	/// <summary>
	/// Same pattern, covering rows 2 through 5.
	/// </summary>
	public void AddPlayer5 ()
	{
		genericSound.audio.Play();
		AddPlayerButton2.active = AddPlayerButton3.active = AddPlayerButton4.active = AddPlayerButton5.active = false;
		Globals.Instance().ToggleChildren(true, Player2.transform);
		Globals.Instance().ToggleChildren(true, Player3.transform);
		Globals.Instance().ToggleChildren(true, Player4.transform);
		Globals.Instance().ToggleChildren(true, Player5.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton3.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton4.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton5.transform);
		Globals.Instance().ToggleChildren(true, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player3TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player4TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player5TextBG.transform);
		if (_firstClicked5) {
			_firstClicked5 = false;
			playerDAO.LoadSpecificPlayerName(5); // Loads player 5 name
		}
		_totalPlayers = ShownPlayers();
		gameOptions3FramesButton.GetComponent<UIRadioBtn>().Value = true;
	}
	
	public void AddPlayer6 ()
	{
		genericSound.audio.Play();
		// With all five Add buttons hidden, no further row can be added.
		AddPlayerButton2.active = AddPlayerButton3.active = AddPlayerButton4.active = AddPlayerButton5.active = AddPlayerButton6.active = false;
		Globals.Instance().ToggleChildren(true, Player2.transform);
		Globals.Instance().ToggleChildren(true, Player3.transform);
		Globals.Instance().ToggleChildren(true, Player4.transform);
		Globals.Instance().ToggleChildren(true, Player5.transform);
		Globals.Instance().ToggleChildren(true, Player6.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton3.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton4.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton5.transform);
		Globals.Instance().ToggleChildren(true, RemovePlayerButton6.transform);
		Globals.Instance().ToggleChildren(true, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player3TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player4TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player5TextBG.transform);
		Globals.Instance().ToggleChildren(true, Player6TextBG.transform);
		if (_firstClicked6) {
			_firstClicked6 = false;
			playerDAO.LoadSpecificPlayerName(6); // Loads player 6 name
		}
		_totalPlayers = ShownPlayers();
		gameOptions3FramesButton.GetComponent<UIRadioBtn>().Value = true;
	}
	
	public void RemovePlayer2 ()
	{
		genericSound.audio.Play();
		// Hides only this row. Higher rows stay shown, which is why the Add methods recount rather
		// than increment.
		AddPlayerButton2.active = true;
		Globals.Instance().ToggleChildren(false, Player2TextBG.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton2.transform);
		Globals.Instance().ToggleChildren(false, Player2.transform);
		_totalPlayers--;
		// Two rows or fewer switch back to 10 frames. For example, with rows 1 to 3 shown,
		// removing row 3 leaves 2 and selects the 10-frame option.
		if (_totalPlayers <= 2) {
			gameOptions10FramesButton.GetComponent<UIRadioBtn>().Value = true;
		}
	}
	
	/// <summary>
	/// Same as RemovePlayer2, applied to row 3.
	/// </summary>
	public void RemovePlayer3 ()
	{
		genericSound.audio.Play();
		AddPlayerButton3.active = true;
		Globals.Instance().ToggleChildren(false, Player3TextBG.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton3.transform);
		Globals.Instance().ToggleChildren(false, Player3.transform);
		_totalPlayers--;
		if (_totalPlayers <= 2) {
			gameOptions10FramesButton.GetComponent<UIRadioBtn>().Value = true;
		}
	}
	
	public void RemovePlayer4 ()
	{
		genericSound.audio.Play();
		AddPlayerButton4.active = true;
		Globals.Instance().ToggleChildren(false, Player4TextBG.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton4.transform);
		Globals.Instance().ToggleChildren(false, Player4.transform);
		_totalPlayers--;
		if (_totalPlayers <= 2) {
			gameOptions10FramesButton.GetComponent<UIRadioBtn>().Value = true;
		}
	}
	
	public void RemovePlayer5 ()
	{
		genericSound.audio.Play();
		AddPlayerButton5.active = true;
		Globals.Instance().ToggleChildren(false, Player5TextBG.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton5.transform);
		Globals.Instance().ToggleChildren(false, Player5.transform);
		_totalPlayers--;
		if (_totalPlayers <= 2) {
			gameOptions10FramesButton.GetComponent<UIRadioBtn>().Value = true;
		}
	}
	
	public void RemovePlayer6 ()
	{
		genericSound.audio.Play();
		AddPlayerButton6.active = true;
		Globals.Instance().ToggleChildren(false, Player6TextBG.transform);
		Globals.Instance().ToggleChildren(false, RemovePlayerButton6.transform);
		Globals.Instance().ToggleChildren(false, Player6.transform);
		_totalPlayers--;
		if (_totalPlayers <= 2) {
			gameOptions10FramesButton.GetComponent<UIRadioBtn>().Value = true;
		}
	}
	
	// Row 1 and every shown row from 2 to 6: an added row can sit below rows that stayed shown.
	private int ShownPlayers() {
		// For example, rows 2 and 4 shown after row 3 was removed gives 1 + 2 = 3.
		return 1 + new[] { Player2, Player3, Player4, Player5, Player6 }.Count(row => row.active);
	}

	/// <summary>
	/// Looks up fields named GameOptionsSpriteText1 through GameOptionsSpriteText plus MaxPlayers.
	/// A field that GameObject.Find does not return is skipped.
	/// </summary>
	private void CheckTextFields() {
		for (int i = 1; i <= GameManager.MaxPlayers; i++)
		{
			if (GameObject.Find("GameOptionsSpriteText" + i) != null) {
				string name = GameObject.Find("GameOptionsSpriteText" + i).GetComponent<SpriteText>().Text;
				// An empty or whitespace name is replaced, so an emptied field 3 becomes "Player
				// 3".
				if (Globals.Instance().IsNullOrWhiteSpace(name))
				{
					GameObject.Find("GameOptionsSpriteText" + i).GetComponent<SpriteText>().Text = "Player " + i;
				}
			}
		}

	}
	
	/// <summary>
	/// Called on Escape from Update. It loads the scene named MainMenu, replacing this one.
	/// </summary>
	public void ReturnToMainMenu()
	{
		Application.LoadLevel ("MainMenu");
	}
}
