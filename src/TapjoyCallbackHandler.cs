/*
 * Links the Tapjoy iOS plugin to the game's coin balance. Start registers this object for plugin
 * callbacks, connects, and requests the point total. After ShowOffers, Update counts time: at 0.5
 * s it requests points again, and at 3 s it adds any points gained since the last read to
 * CoinsLeft, updates the label and resets for the next ShowOffers.
 */
using UnityEngine;

public class TapjoyCallbackHandler : MonoBehaviour
{
    public SpriteText userCoins;
    private bool _showedOffers;
    private bool _refreshedCoinsText;
    private float _coinsTextTimer;

    private void Start()
    {
        _showedOffers = false;
        _refreshedCoinsText = false;
        // Callbacks are sent to the GameObject with this name, so the object hosting this script
        // must carry it.
        TapjoyIOSPlugin.SetCallbackHandler("TapjoyCallbackHandler");

        TapjoyIOSPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
        TapjoyIOSPlugin.GetTapPoints();
    }

    private void Update()
    {
        if (_showedOffers)
        {
            // The timer only advances after ShowOffers. The 0.5 s request happens once per cycle,
            // guarded by _refreshedCoinsText.
            _coinsTextTimer += Time.deltaTime;
            if (!_refreshedCoinsText && _coinsTextTimer >= 0.5f)
            {
                _refreshedCoinsText = true;
                TapjoyIOSPlugin.GetTapPoints();
            }
            if (_coinsTextTimer >= 3.0f)
            {
                _showedOffers = false;
                _refreshedCoinsText = false;
                _coinsTextTimer = 0;
                refreshCoinsTextTapJoy();
            }
        }
    }

    public void ShowOffers()
    {
        TapjoyIOSPlugin.ShowOffers();
        _showedOffers = true;
    }

    private void refreshCoinsTextTapJoy()
    {
        // The TapJoyCoins key holds the last plugin total seen, not the coin balance.
        int newCoins = getNewCoins(PlayerPrefsKeys.TapJoyCoins.ToString());
        PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString(), 0) + newCoins);
        userCoins.Text = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()).ToString();
    }

    public int getNewCoins(string id)
    {
        int combinedPoints = TapjoyIOSPlugin.QueryTapPoints();
        // For example, a stored 120 and a total of 150 adds 30 and stores 150. A lower total adds
        // 0 but is still stored, so later gains are counted from it.
        int diff = combinedPoints - PlayerPrefs.GetInt(id, 0);	
        diff = diff < 0 ? 0 : diff; 
        PlayerPrefs.SetInt(id, combinedPoints); 
        return diff;
    }

    /** tapjoy callback events **/
    public void TapjoyConnectSuccess(string message)
    {
        // These callbacks only print their message. Coins change only through
        // refreshCoinsTextTapJoy.
        print(message);
    }

    public void TapjoyConnectFail(string message)
    {
        print(message);
    }

    public void TapPointsLoaded(string message)
    {
        print(message);
    }

    public void TapPointsLoadedError(string message)
    {
        print(message);
    }

    public void TapPointsSpent(string message)
    {
        print(message);
    }

    public void TapPointsSpendError(string message)
    {
        print(message);
    }

    public void TapPointsAwarded(string message)
    {
        print(message);
    }

    public void TapPointsAwardError(string message)
    {
        print(message);
    }

    public void FeaturedAppLoaded(string message)
    {
        print(message);
    }

    public void VideoAdBegan(string message)
    {
        print(message);
    }

    public void VideoAdClosed(string message)
    {
        print(message);
    }
}
