/*
 * Plays the game-end sound at start unless the stored IsMute preference is True; a missing key
 * reads as False. ToggleMusic flips that preference and sets the global listener volume to 1 or 0
 * to match.
 */
using UnityEngine;

public class GameOverLogic : MonoBehaviour {

    public AudioSource gameEndSound;

	// Use this for initialization
	void Start () 
    {
        if(PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False)==(int)PlayerPrefsIntValues.False)
        {
            gameEndSound.Play();
        }
        else
        {
            gameEndSound.Stop();
        }
	}

    public void ToggleMusic()
    {
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False) == (int)PlayerPrefsIntValues.True)
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False);
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.True);
            AudioListener.volume = 0;
        }
    }
}
