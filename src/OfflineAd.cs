/*
 * Stores in PlayerPrefs whether an offline ad should be shown; both methods ignore their argument
 * and save immediately.
 */
using UnityEngine;

public class OfflineAd : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
	
	public void Enable(string data) {
		PlayerPrefs.SetInt(PlayerPrefsKeys.ShowOfflineAd.ToString(), (int)PlayerPrefsIntValues.True);
		PlayerPrefs.Save();
	}
	
	public void Disable(string data) {		
		PlayerPrefs.SetInt(PlayerPrefsKeys.ShowOfflineAd.ToString(), (int)PlayerPrefsIntValues.False);
		PlayerPrefs.Save();
	}
}
