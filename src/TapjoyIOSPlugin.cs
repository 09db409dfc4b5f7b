/*
 * Declares the game's shared enums, listener interfaces and Tapjoy data structs, plus a
 * MonoBehaviour of static wrappers around natively linked Tapjoy functions. Each wrapper checks
 * the runtime platform and calls the native function unless running in the macOS editor. In the
 * editor the void wrappers do nothing and the two int queries return 0. The class keeps no state
 * of its own.
 */
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;


/// <summary>
/// The values are explicit and irregular, so they must be read by casting a member to int, not
/// derived from its position in the list.
/// </summary>
public enum AchievementIDs
{
	HookThrow = 1568732,
	OneStrike = 1568722,
	FiveStrikes = 1568712,
	TenStrikes = 1568702,
	FiftyStrikes = 1568692,
	HundredStrikes = 1568682,
	OneSpare = 1568672,
	FiveSpares = 1568662,
	TenSpares = 1568652,
	FiftySpares = 1568642,
	HundredSpares = 1568632,
	FirstFrameStrike = 1568622,
	LastFrameTurkey = 1568612,
	Gutter = 1568602,
	OneSinglePlayerMatch = 1568592,
	FiveSinglePlayerMatches = 1568572,
	TwentySinglePlayerMatches = 1568562,
	FiftySinglePlayerMatches = 1568552,
	HundredSinglePlayerMatches = 1568532,
	LessThan6PlayersMultiPlayer = 1568522,
	SixPlayersMultiplayer = 1568512,
	FiveMultiplayerMatches = 1568502,
	TwentyMultiplayerMatches = 1568492,
	FiftyMultiplayerMatches = 1568482,
	OneHundredPoints = 1568472,
	OneHundredFiftyPoints = 1568462,
	TwoHundredPoints = 1568452,
	TwoHundredFiftyPoints = 1568442,
	ThreeHundredPoints = 1568432,
	TenThousandPoints = 1568422,
	HigherThanSixHundredPoints = 1568412,
	HigherThanThousandPoints = 1568402,
	ClearOneSplit = 1568392,
	ClearTenSplits = 1568382,
	TenHookStrikes = 1568372,
	ThreeStrikesInARow = 1568362,
	OneSinglePinFrame = 1568352,
	TwentySinglePinFrame = 1568342,
	FiftySinglePinFrame = 1568332,
	ExactlyOneHundredFortyPoints = 1568322,
	StoreView = 1568292,
	NewBallAtStore = 1568082,
	NewPinsAtStore = 1568062,
	NewStageAtStore = 1568052,
	CreditsView = 1568032,
	SlowBallSpare = 1568022,
	OneBallBetween2Pins = 1568012,
	TenBallsBetween2Pins = 1568002
}
	
public enum Achievements
{
	/// <summary>
	/// Only StrikeCounter is pinned, to 15. The rest follow implicitly, so SpareCounter is 16 and
	/// BallBetween2PinsCounter is 23, and inserting a member shifts every later value.
	/// </summary>
	StrikeCounter = 15,
	SpareCounter,
	SinglePlayerMatches,
	MultiplayerMatches,
	HookStrikeCounter,
	SplitClearedCounter,
	OnePinPerFrameCounter,
	ScoreCounter,
	BallBetween2PinsCounter
}
	
public enum GameState
{
	Positioning,
	Throwing,
	Rolling,
	Scoring,
	Waiting,
	Transition
}

public interface IInAppPurchaseListener
{
	void OnBillingSupported(string message);
	void OnPurchasedItem(string item);
    void OnPurchaseCanceledItem(string item);
	void OnIAPInitialized();
}

public interface IPurchaseDialogListener
{
	void ConfirmPurchase();
	void CancelPurchase();
}

public interface IRowPlayedListener
{
    void OnRowEnd(int player, int frame, int roll);
    void OnFrameEnd(int player, int frame, int roll);
}
	
public enum PlayerPrefsKeys
{
	IsMute,
    Rated,
	GameOptionsType,
	CoinsLeft,
	TapJoyCoins,
	BallsUnlocked,
	PinsUnlocked,
	BallsActivated,
	PinsActivated,
	StagesUnlocked,
	StagesActive,
	MusicsUnlocked,
	MusicsActivated,
	HasBumperMode,
	HasBumperModeActivated,
	InstaBumperCount,
	GoldenPinFrequency,
	ShowAd,
	ShowOfflineAd,
	NoAds,
	FirstTimePlaying,
	FirstTimePlaying1_2,
	FirstTimeSeeingTutorial,
	SoundTestGroup,
	NewSoundTestGroup,
	HasShownGoldenPinNotice,
	HasDoubleCoinsItem,
	HasDeluxePack,
	AlreadyShowedNoAdsMessage
}

/// <summary>
/// False is 0 and True is 1, giving named int values for boolean flags.
/// </summary>
public enum PlayerPrefsIntValues
{
	False,
	True
}

/// <summary>
/// The states of a two-state UIStateToggleBtn, as ints so they can be case labels.
/// </summary>
public static class UIState
{
	public const int ON = 0;
	public const int OFF = 1;
}

public enum SwipeDirection
{
	SWIPE_RIGHT,
	SWIPE_LEFT,
	SWIPE_STRAIGHT
}

public enum TapjoyDisplayAdSize {
	TJC_DISPLAY_AD_SIZE_320X50,
	TJC_DISPLAY_AD_SIZE_640X100,
	TJC_DISPLAY_AD_SIZE_768X90,
	/// <summary>
	/// The trailing _MAX member equals the number of real sizes, 3.
	/// </summary>
	TJC_DISPLAY_AD_SIZE_MAX
};

public enum TapjoyStatus {
	TJC_STATUS_UPDATING,
	TJC_STATUS_DONE,
	TJC_STATUS_ERROR,
	/// <summary>
	/// As with the ad sizes, _MAX equals the count of real statuses, 3.
	/// </summary>
	TJC_STATUS_MAX
};

public struct TapjoyVirtualGood
{
	public string name;
	public string type;
	public string storeItemID;
	public string description;
	public string currencyName;
	public string thumbURL;
	public string imageURL;
	public string dataURL;
	public int price;
	/// <summary>
	/// An untyped ArrayList, so nothing here constrains what its elements are.
	/// </summary>
	public ArrayList attributes;
};

public struct TapjoyVirtualGoodAttribute
{
	public string type;
	public string value;
};

/// <summary>
/// Has the same fields as TapjoyVirtualGood, without the attributes list.
/// </summary>
public struct TapjoyVirtualGoodDummy
{
	public string name;
	public string type;
	public string storeItemID;
	public string description;
	public string currencyName;
	public string thumbURL;
	public string imageURL;
	public string dataURL;
	public int price;
};

public class TapjoyIOSPlugin : MonoBehaviour
{
	/// <summary>
	/// "__Internal" binds each extern to a function linked statically into the iOS player binary
	/// rather than to a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void _SetCallbackHandler(string handlerName);
		
	[DllImport ("__Internal")]
	private static extern void _RequestTapjoyConnect(string appID, string secretKey);
	
	[DllImport ("__Internal")]
	private static extern void _ShowOffers();
	
	[DllImport ("__Internal")]
	private static extern void _GetTapPoints();
	
	[DllImport ("__Internal")]
	private static extern void _AwardTapPoints(int points);
	
	[DllImport ("__Internal")]
	private static extern int _GetTapPointsStatus();
	
	[DllImport ("__Internal")]
	private static extern int _QueryTapPoints();
	
    public const int TJC_FEATURED_COUNT_INF = -1;

	/// <summary>
	/// The check skips the native call only when the platform is the macOS editor.
	/// </summary>
	public static void SetCallbackHandler(string handlerName)
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			_SetCallbackHandler(handlerName);
		}
	}
	
	public static void RequestTapjoyConnect(string appID, string secretKey)
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			_RequestTapjoyConnect(appID, secretKey);		
		}
	}
	
	public static void ShowOffers()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			_ShowOffers();
		}
	}
	
	/// <summary>
	/// Unlike QueryTapPoints, this returns nothing to the caller.
	/// </summary>
	public static void GetTapPoints()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			_GetTapPoints();
		}
	}
	
	public static void AwardTapPoints(int points)
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			_AwardTapPoints(points);		
		}
	}
	
	/// <summary>
	/// Passes the native int status through. In the macOS editor it returns 0, which is the value
	/// of TapjoyStatus.TJC_STATUS_UPDATING when cast.
	/// </summary>
	public static int GetTapPointsStatus()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			return _GetTapPointsStatus();
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Returns 0 in the macOS editor, so editor play always sees zero points.
	/// </summary>
	public static int QueryTapPoints()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
		{
			return _QueryTapPoints();
		}
		else
		{
			return 0;
		}
	}
}
