using UnityEngine;

public class CreditsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs every time the credits scene starts.
		AchievementsManager.Instance.UnlockCreditsAchievement();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape also covers the Android back key.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			BackToMainMenu();
		}	
	}
	
	public void BackToMainMenu(){
		Application.LoadLevel("MainMenu");
	}
}
