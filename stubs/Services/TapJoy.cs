// Plain stand-in for the Tapjoy offer wall on Android: records the wall being shown and credits
// only the growth of the wall's balance (0 unless a test sets it).
using UnityEngine;

public static class TapJoy {
    public static int Balance;
    public static bool WallOpen { get; private set; }
    public static int OffersShown { get; private set; }
    public static int Refreshes { get; private set; }

    public static void ShowOffers() {
        WallOpen = true;
        OffersShown++;
    }

    // The game asks for the balance once the player is back from the wall.
    public static void refresh() {
        WallOpen = false;
        Refreshes++;
    }

    // The growth since the total stored under key (never below 0); the new total is then stored.
    public static int getNewCoins(string key) {
        int diff = Balance - PlayerPrefs.GetInt(key, 0);
        PlayerPrefs.SetInt(key, Balance);
        return diff < 0 ? 0 : diff;
    }
}
