using UnityEngine;

public class SplashManager : MonoBehaviour {

	public PackedSprite splashScene;
	// Use this for initialization
	void Start () {
		// Loads the main menu as soon as the splash scene starts.
		Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
