/*
 * Tab bar of the store with four category buttons. Start shows balls as the chosen tab. Each
 * ChangeTo method sets its own button ON and the other three OFF, then calls
 * Globals.ToggleChildren with true on the chosen button's first child and false on the others.
 */
using UnityEngine;

public class StoreCategories : MonoBehaviour {

	public Transform ballsButton;
	public Transform pinsButton;
	public Transform stagesButton;
	public Transform coinsButton;

	// Use this for initialization
	void Start () {
		// Start sets only button states and makes no ToggleChildren call, so the buttons' child
		// objects keep their scene state until a ChangeTo method runs.
		ballsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.ON);
		pinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		stagesButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		coinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeToBalls() {
		// UIStateToggleBtn must sit on the button Transform itself, because GetComponent does not
		// search children.
		ballsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.ON);
		pinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		stagesButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		coinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);

		// GetChild(0) needs at least one child under each button and throws when there is none.
		Globals.Instance().ToggleChildren(true, ballsButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, pinsButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, stagesButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, coinsButton.GetChild(0));
	}

	/// <summary>
	/// Same pattern with pins chosen. The four buttons are always set together, so exactly one of
	/// them shows ON.
	/// </summary>
	public void ChangeToPins() {
		ballsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		pinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.ON);
		stagesButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		coinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);

		Globals.Instance().ToggleChildren(false, ballsButton.GetChild(0));
		Globals.Instance().ToggleChildren(true, pinsButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, stagesButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, coinsButton.GetChild(0));
	}

	public void ChangeToStages() {
		ballsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		pinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		stagesButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.ON);
		coinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);

		Globals.Instance().ToggleChildren(false, ballsButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, pinsButton.GetChild(0));
		Globals.Instance().ToggleChildren(true, stagesButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, coinsButton.GetChild(0));
	}

	public void ChangeToCoins() {
		ballsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		pinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		stagesButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.OFF);
		coinsButton.GetComponent<UIStateToggleBtn>().SetToggleState(UIState.ON);

		Globals.Instance().ToggleChildren(false, ballsButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, pinsButton.GetChild(0));
		Globals.Instance().ToggleChildren(false, stagesButton.GetChild(0));
		Globals.Instance().ToggleChildren(true, coinsButton.GetChild(0));
	}

}
