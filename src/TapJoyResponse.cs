/*
 * Opens the TapJoy offer wall and, over the next three seconds, requests a TapJoy refresh and then
 * collects newly reported coins. Those coins are added to the saved coin balance and to the
 * on-screen text.
 */
using UnityEngine;

public class TapJoyResponse : MonoBehaviour
{
	public SpriteText userCoins;

	private bool showedOffers;
	private bool refreshedCoinsText;
	private float coinsTextTimer;	
	
	// Use this for initialization
	void Start ()
	{	
		showedOffers = false;
		refreshedCoinsText = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (showedOffers)
		{
			coinsTextTimer += Time.deltaTime;
			// The refresh is requested exactly once, at 0.5 s. The coins are collected at 3 s,
			// after which the flags and the timer reset for the next ShowOffers.
			if (!refreshedCoinsText && coinsTextTimer >= 0.5f)
			{
				refreshedCoinsText = true;	
				TapJoy.refresh();
			}
			if (coinsTextTimer >= 3f)
			{
				showedOffers = false;
				refreshedCoinsText = false;
				coinsTextTimer = 0f;
				refreshCoinsTextTapJoy();
			}
		}
	}

	public void ShowOffers()
	{
		TapJoy.ShowOffers();
		showedOffers = true;
		coinsTextTimer = 0f;

	}

	public void refreshCoinsTextTapJoy()
	{	
		{
			int newCoins = TapJoy.getNewCoins(PlayerPrefsKeys.TapJoyCoins.ToString());
			// Adds the new coins to the stored CoinsLeft (default 0) instead of replacing it, then
			// saves at once.
			PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString(), 0) + newCoins);
			userCoins.Text = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()).ToString();
			PlayerPrefs.Save();
		}
	}

	public void refreshCoinsText()
	{	 
		userCoins.Text = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()).ToString();
	}

}
