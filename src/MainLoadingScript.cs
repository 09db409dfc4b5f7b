/*
 * Frees unused assets, then asynchronously loads the scene chosen by the static SceneToLoad, which
 * callers set beforehand.
 */
using UnityEngine;

public class MainLoadingScript : MonoBehaviour {
	
	public static int SceneToLoad = 0; //0 - Game Scene, 1 - Store Scene, 2 - Main Menu
	
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		// Values outside 0 to 2 fall back to the game scene, the same as 0.
		switch (SceneToLoad) {
		case 0:
			Application.LoadLevelAsync("New_Bowling_Scene");
			break;
		case 1:
			Application.LoadLevelAsync("New_Store_Scene_Alrerix");
			break;
		case 2:
			Application.LoadLevelAsync("MainMenu");
			break;
		default:
			Application.LoadLevelAsync("New_Bowling_Scene");
			break;
		}
	}
}
