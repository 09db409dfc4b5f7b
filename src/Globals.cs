/*
 * Provides a lazily created singleton holding game-wide flags, tuning constants, OpenFeint ids and
 * an OpenFeint wrapper. It also has helpers for toggling object hierarchies, detecting multiple
 * touches, checking blank strings and calling an Android ads class through AndroidJavaClass. The
 * static flags backed by PlayerPrefs are read once, when the type is initialised, so later
 * PlayerPrefs writes do not show up unless the fields are assigned directly. Both ad calls share
 * Java handles that are looked up on first use.
 */
using UnityEngine;

public class Globals
{
    //Globals
    public const bool debugMode = false;
    public const bool splitMode = false;
    public const bool threeHundredMode = false;
    public const bool newEffectMode = false;

    public const int originalGoldenPinIndex = 6;
    public const int newGoldenPinIndex = 40;

    public const int refundForGoldenPin = 60000;

    public const float cameraXFollowLimit = 0.4f;
    public const float cameraZFollowLimit = 1.5f;
    private const float _buttonWaitTime = 0.6f;
    public const float ballSlowSpeed = 6;

    public int framesPlayed = 0;
    public bool hasReseted = false;

    public const int OpenFeintIndividualID = 1101217;
    public const int OpenFeintTeamsID = 1101237;
    public const int OpenFeintBumperIndividualID = 1143427;
    public const int OpenFeintBumperTeamsID = 1143437;

    #region Android
    private AndroidJavaObject activity;
    private AndroidJavaClass braveriaAds;
    private bool _alreadyInstantiated = false;
    public static bool RemoteShouldHideAds = false;
    #endregion
    #region OpenFeint
    private static string appID_Android = "YOUR_ANDROID_APP_ID";
    private static string appID_iOS = "YOUR_IOS_APP_ID";
    #endregion

    //openfeint
    public OpenFeintWrapper openFeintWrapper;

    private static Globals _instance = null; 
    /// <summary>
    /// Private, so instances come only through Instance(); it creates the OpenFeint wrapper in
    /// portrait orientation.
    /// </summary>
    private Globals()
    {
        openFeintWrapper = new OpenFeintWrapper(OpenFeintWrapper.ScreenOrientarionType.Portrait);
    }

    #region Properties

    /// <summary>
    /// Each of these flags treats any nonzero stored int as true and a missing key as false.
    /// </summary>
    public static bool bumperModeActivated = (PlayerPrefs.GetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), 0) == 0) ? false : true;
    public static bool HasDoubleCoins = (PlayerPrefs.GetInt(PlayerPrefsKeys.HasDoubleCoinsItem.ToString(), 0) == 0) ? false : true;
    public static bool ShouldHideAds = (PlayerPrefs.GetInt(PlayerPrefsKeys.ShowAd.ToString(), 0) == 0) ? false : true;
    public static bool braveriaAdsAlreadyAsked = false;
    public static bool hasDeluxePack = (PlayerPrefs.GetInt(PlayerPrefsKeys.HasDeluxePack.ToString(), 0) == 0) ? false : true;
    public static bool ShouldShowFullTutorial = false;
    public static bool ForGooglePlay = true;
    /// <summary>
    /// The stored int is divided by 100, so a stored 25 becomes 0.25, and a missing key gives 0.
    /// </summary>
    public static float goldenPinSpawnFrequency = (float)(PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenPinFrequency.ToString(), 0)/100f);

    #endregion


    public PlayerGroup thePlayerGroup = new PlayerGroup("wwwwwwwwww");

    /// <summary>
    /// Creates the single Globals on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static Globals Instance()
    {
        if (_instance == null)
        {
            _instance = new Globals();
        }
        return _instance;
    }

    /// <summary>
    /// Sets active on pParent and on each direct child, and recurses into any child that has
    /// children of its own, so the whole subtree ends in the same state.
    /// </summary>
    public void ToggleChildren(bool pEnable, Transform pParent) {
        pParent.gameObject.active = pEnable;

        foreach (Transform child in pParent) {
            child.gameObject.active = pEnable;

            if (child.GetChildCount() > 0) {
                ToggleChildren(pEnable, child);
            }
        }
    }

    public void BRAVERIAAdsRegisterInstall() {
        // Must run first so that activity and braveriaAds are set before CallStatic.
        BRAVERIAAdsInstantiate();
        braveriaAds.CallStatic("registerInstall", activity, appID_Android);
    }
    public void BRAVERIAAdsShowPopup() {
        BRAVERIAAdsInstantiate();
        braveriaAds.CallStatic("showPopup", activity, appID_Android);
    }
    /// <summary>
    /// Fetches the current Unity activity and the ads Java class once; later calls reuse the cached
    /// handles.
    /// </summary>
    private void BRAVERIAAdsInstantiate() {
        if (!_alreadyInstantiated) {
            activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            braveriaAds = new AndroidJavaClass("com.pelvilor.adsclient.BRAVERIAAds");
            _alreadyInstantiated = true;
        }
    }

    //Função que retorna se a lista de toques possui mais de 1 ToqueS
    public bool HasMultipleTouches()
    {
        if (Input.touches.Length > 1)
            return true;
        return false;
    }

    /// <summary>
    /// Returns true for null, for an empty string, or when every character is whitespace.
    /// </summary>
    public bool IsNullOrWhiteSpace(string value)
    {
        if (value != null)
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (!char.IsWhiteSpace(value[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }
}
