/*
 * Stores player names in PlayerPrefs as a count under "players" plus one string per slot under
 * "player0", "player1" and so on. It also copies saved names into the options screen's name
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDAO : MonoBehaviour {
	List<string> loaded;
	
	void Start () {
		loaded = LoadPlayersNames(); // Only used to give option to reuse player names
		if (loaded.Count > 0)
		{
			GameObject.Find("GameOptionsSpriteText1").GetComponent<SpriteText>().Text = loaded[0];
		}
	}
	
	public void LoadSpecificPlayerName (int i)
	{
		// Slots are 1-based: slot 3 reads loaded[2], and only when at least three names were
		// saved.
		if (i <= loaded.Count)
		{
			GameObject.Find("GameOptionsSpriteText" + i).GetComponent<SpriteText>().Text = loaded[i-1];
		}
	}

	public List<string> LoadPlayersNames ()
	{
		int playersCount = PlayerPrefs.GetInt ("players", 0);
		List<string> result = new List<string>();
		for (int i = 0; i < playersCount; i++)
		{
			result.Add (PlayerPrefs.GetString ("player" + i));
		}
		return result;
	}
	
	public void SavePlayersNames (List<string> playerNames)
	{
		PlayerPrefs.SetInt ("players", playerNames.Count);
		for (int i = 0; i < playerNames.Count; i++)
		{
			PlayerPrefs.SetString ("player" + i, playerNames [i]);
		}
		PlayerPrefs.Save ();
	}
}
