/*
 * Shows a rating prompt in single-player games and records the answer in PlayerPrefs. _showed
 * blocks a second prompt while one is open, and _asked blocks any further prompt in this session
 * once YES or NO is chosen.
 */
using UnityEngine;

public class RatingDialog : MonoBehaviour {
	private bool _asked;
	private bool _showed;
	
	// Use this for initialization
	void Start () {
		_asked = false;
		_showed = false;
	}
	
	public void CheckToShowRateDialog() {
		// show only if not yet asked, not showing, not rated,
		// in single player mode and after 10 frames played
		if(!_asked && !_showed && PlayerPrefs.GetInt(PlayerPrefsKeys.Rated.ToString()) == (int)PlayerPrefsIntValues.False 
			&& Globals.Instance().thePlayerGroup.TotalPlayers == 1 && Globals.Instance().framesPlayed == 10) {
			
			
			_showed = true;
			AlertDialogFacade.Instance.ShowDialog("Having fun?", "Please rate us!!");
		}
		
		PlayerPrefs.Save();
	}
	
	//GUI Click Handlers
	private void OnClick(string message) {
		Debug.Log(message);
		
		if(message == "YES") {
			Debug.Log("Yes pressed, setting PlayerPrefs to 1 now");
			GoogleAnalyticsFacade.trackEvent("Single Player Mode", "Rating", "YES", 1);
			PlayerPrefs.SetInt(PlayerPrefsKeys.Rated.ToString(), (int)PlayerPrefsIntValues.True);
			_asked = true;
		}else if(message == "NO") {
			_asked = true;
			Debug.Log("No pressed, setting PlayerPrefs to 1 now");
			GoogleAnalyticsFacade.trackEvent("Single Player Mode", "Rating", "NO", 1);
			PlayerPrefs.SetInt(PlayerPrefsKeys.Rated.ToString(), (int)PlayerPrefsIntValues.True);
		}else if (message == "LATER") {
			Debug.Log("Later pressed, setting PlayerPrefs to 0 now");
			GoogleAnalyticsFacade.trackEvent("Single Player Mode", "Rating", "LATER", 1);
			// LATER keeps Rated false and leaves _asked unset, so a later check can prompt again.
			PlayerPrefs.SetInt(PlayerPrefsKeys.Rated.ToString(), (int)PlayerPrefsIntValues.False);
		}

		_showed = false;
		
		PlayerPrefs.Save();
	}
}
