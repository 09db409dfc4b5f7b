/*
 * Shows the no-ads message only once. The first Start records a PlayerPrefs flag and leaves the
 * message visible, later Starts switch the parent's children off at once, and CloseMessage
 * switches them off on request.
 */
using UnityEngine;

public class NoAdsMessage : MonoBehaviour {

    void Start () {
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.AlreadyShowedNoAdsMessage.ToString(), (int)PlayerPrefsIntValues.False) == (int)PlayerPrefsIntValues.False) {
            PlayerPrefs.SetInt(PlayerPrefsKeys.AlreadyShowedNoAdsMessage.ToString(), (int)PlayerPrefsIntValues.True);
            // Saving right away keeps the flag even if the app is closed before PlayerPrefs are
            // saved elsewhere.
            PlayerPrefs.Save();
        } else {
            Globals.Instance().ToggleChildren(false, transform.parent);
        }
    }
    
    public void CloseMessage () {
        Globals.Instance().ToggleChildren(false, transform.parent);
    }
}
