/*
 * Sells coin packs and one-off items through InAppPurchaseFacade and applies the results. Start
 * initialises the facade, finds the PurchaseDialog and shows the saved coin count. The ChangeTo
 * methods each request one store SKU, guarded by _alredyClickedBuyButton so only one request is
 * open at a time. The IInAppPurchaseListener callbacks then match the returned item string against
 * the SKU constants. They credit coins through PlaceOrder, or set saved flags and globals for the
 * other items, or show a cancel message. Both callbacks clear the guard flag.
 */
using UnityEngine;

public class PurchaseCoinsManager : PurchaseProductManager, IInAppPurchaseListener
{

	public const string productName = "Coin";

	#region PackageNames
	private const string coin_pkg_1 = "com.pelvilor.rockabowling.coin_pkg_1";
	private const string coin_pkg_2 = "com.pelvilor.rockabowling.coin_pkg_2";
	private const string coin_pkg_3 = "com.pelvilor.rockabowling.coin_pkg_3";
	private const string coin_pkg_4 = "com.pelvilor.rockabowling.coin_pkg_4";
	private const string coin_pkg_5 = "com.pelvilor.rockabowling.coin_pkg_5";
	private const string coin_pkg_6 = "com.pelvilor.rockabowling.coin_pkg_6";
	private const string bumper_mode = "com.pelvilor.rockabowling.bumper_mode";

	private const string golden_pin_10 = "com.pelvilor.rockabowling.golden_pin_10";
	private const string double_coins = "com.pelvilor.rockabowling.double_coins";  
	private const string deluxe_pack = "com.pelvilor.rockabowling.deluxe_pack";   

	#endregion

	/// <summary>
	/// Set before each purchase request and cleared only in Start and in the purchase and cancel
	/// callbacks; while it is true, every ChangeTo method ignores taps.
	/// </summary>
	private bool _alredyClickedBuyButton = false;
	private ItemQtyLabel coinsLabel;

	/// <summary>
	/// Finds the object named CoinsLabel on first use and caches its ItemQtyLabel. If no such
	/// object exists, Find returns null, GetComponent throws a NullReferenceException, and the
	/// lookup is tried again on the next access.
	/// </summary>
	private ItemQtyLabel CoinsLabel
	{
		get
		{
			if (coinsLabel == null)
			{
				coinsLabel = GameObject.Find ("CoinsLabel").GetComponent<ItemQtyLabel>();
			}
			
			return coinsLabel;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		_alredyClickedBuyButton = false;
		_gameGoods = GameObject.Find("StoreSceneManager").GetComponent<StoreSceneManager>().gameStages;
		_playerPrefsKeys = PlayerPrefsKeys.StagesUnlocked;		
		_playerPrefsKeysActivated = PlayerPrefsKeys.StagesActive;		
		
		_productJSONReader = ProductJSONReader.Instance();
		
		_productList = _productJSONReader.Coins;
		
		_name = productName;

		InAppPurchaseFacade.Instance.Init();

		// Every ChangeTo guard calls isShowing on this dialog and every callback shows it. If no
		// object named PurchaseDialog exists, this line throws and UpdateLabel never runs.
		purchaseDialog = GameObject.Find("PurchaseDialog").GetComponent<PurchaseDialog>();

		UpdateLabel();
	}
	
	public void UpdateLabel()
	{		
		// PlayerPrefs.GetInt returns 0 when CoinsLeft has never been saved, so a new player sees 0
		// coins.
		int coinsLeft = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString());
		
		CoinsLabel.UpdateValue(coinsLeft);
	}

	public void OnBillingSupported (string message)
	{
		if (message == "YES")
		{
		}
		else if (message == "NO")
		{
		}		
	}

	public void OnPurchaseCanceledItem (string item)
	{
		// Stays 0 when the item matches no coin SKU, for example a canceled Bumper Mode purchase,
		// so the event is then labelled Coins_0 with value 0.
		int productToAddIndex = 0;
		
		_alredyClickedBuyButton = false;
		
		// Contains is used, so the item string only has to include the SKU. The SKUs map to Coins
		// entries as pkg_1 to 0, pkg_3 to 1, pkg_4 to 2, pkg_5 to 3 and pkg_6 to 4, the same
		// indices OnPurchasedItem credits.
		if (item.Contains(coin_pkg_1)) 
		{
			productToAddIndex = ProductJSONReader.Instance().Coins[0].Index;
		}	
		else if (item.Contains(coin_pkg_3))
		{				
			productToAddIndex = ProductJSONReader.Instance().Coins[1].Index;
		}	
		else if (item.Contains(coin_pkg_4))
		{		
			productToAddIndex = ProductJSONReader.Instance().Coins[2].Index;
		}	
		else if (item.Contains(coin_pkg_5))
		{			
			productToAddIndex = ProductJSONReader.Instance().Coins[3].Index;
		}	
		else if (item.Contains(coin_pkg_6))
		{			
			productToAddIndex = ProductJSONReader.Instance().Coins[4].Index;
		}

		CanceledOrder();

		GoogleAnalyticsFacade.trackEvent("Store", "Canceled", "Coins_" + productToAddIndex, 
		                                 productToAddIndex);
	}

	public void OnPurchasedItem(string item)
	{    
		Debug.Log("Purchased Item: " + item);

		_alredyClickedBuyButton = false;

		int currentCoins = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString());
		
		if (item.Contains("purchased"))
		{		
			PlaceOrder(currentCoins, ProductJSONReader.Instance().Coins[0].Index, 0);
		}
		
		if (item.Contains(coin_pkg_1)) 
		{		
			PlaceOrder(currentCoins, ProductJSONReader.Instance().Coins[0].Index, 0);
		}	
		else if (item.Contains(coin_pkg_3))
		{			
			PlaceOrder(currentCoins, ProductJSONReader.Instance().Coins[1].Index, 1);
		}	
		else if (item.Contains(coin_pkg_4))
		{		
			PlaceOrder(currentCoins, ProductJSONReader.Instance().Coins[2].Index, 2);

		}	
		else if (item.Contains(coin_pkg_5))
		{			
			PlaceOrder(currentCoins, ProductJSONReader.Instance().Coins[3].Index, 3);
		}	
		else if (item.Contains(coin_pkg_6))
		{			
			PlaceOrder(currentCoins, ProductJSONReader.Instance().Coins[4].Index, 4);
		}	
		else if (item.Contains(golden_pin_10))
		{
			// Utils[4].Index is saved unchanged, while the global gets it divided by 100: an Index
			// of 10 gives a spawn frequency of 0.1.
			int goldenPinFrequency = ProductJSONReader.Instance().Utils[4].Index;
			
			Globals.goldenPinSpawnFrequency = (float) goldenPinFrequency / 100f;
			PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenPinFrequency.ToString(), goldenPinFrequency);
			PlayerPrefs.Save();

			// Track event
			GoogleAnalyticsFacade.trackEvent("Store", "Purchased", "Straight Ballas", 0);
			
			purchaseDialog.Show();
			purchaseDialog.SetMessage("Thank you for buying The Straight Ballas!");
			purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
		}  
		else if (item.Contains(double_coins))
		{                                                      
			PlayerPrefs.SetInt(PlayerPrefsKeys.HasDoubleCoinsItem.ToString(), 1);
			PlayerPrefs.Save();
			 
			Globals.HasDoubleCoins = true;

			// Track event
			GoogleAnalyticsFacade.trackEvent("Store", "Purchased", "Double Coins", 0);

			purchaseDialog.Show();
			purchaseDialog.SetMessage("Thank you for buying Double Coins!");
			purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
		}  
		else if (item.Contains(deluxe_pack))
		{                           
			ProductsManager.Instance.Add1_2_0DeluxePackItems();
			
			Globals.hasDeluxePack = true;

			// Track event
			GoogleAnalyticsFacade.trackEvent("Store", "Purchased", "Deluxe Pack", 0);
			
			purchaseDialog.Show();
			purchaseDialog.SetMessage("Thank you for buying Deluxe Pack!");
			purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
		}  
		else if (item.Contains(bumper_mode))
		{
			// The owned flag and the activated flag are both saved as 1, and the global is
			// switched on at once, so Bumper Mode is active straight after purchase.
			PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperMode.ToString(), 1);	
			PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), 1);
			PlayerPrefs.Save();
			Globals.bumperModeActivated = true;

			// Track event
			GoogleAnalyticsFacade.trackEvent("Store", "Purchased", "Bumper Mode", 0);
			
			purchaseDialog.Show();
			purchaseDialog.SetMessage("Thank you for buying Bumper Mode!");
			purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
		}

		// Runs after every purchase callback, whichever branch matched or none: ShowAd is saved as
		// 1 and Globals.ShouldHideAds is set to true.
		PlayerPrefs.SetInt(PlayerPrefsKeys.ShowAd.ToString(), 1);
		Globals.ShouldHideAds = true;
		PlayerPrefs.Save();

		// Re-runs the inherited storeSceneManager's InitializeVariables after the preferences
		// above are saved; this step is skipped when that reference is null.
		if (storeSceneManager != null)
		{
			storeSceneManager.InitializeVariables();
		}

	}

	#region ChangeToCoinsProducts
	public void ChangeToCoin0()
	{	
		// Both conditions must hold: no dialog on screen and no request already open. The flag is
		// set before RequestPurchase, so a second tap that arrives before the facade answers is
		// ignored.
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{		
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(coin_pkg_1);
		}	
	}
	
	/// <summary>
	/// Requests coin_pkg_3, which OnPurchasedItem credits with Coins[1].Index; the method number
	/// follows the Coins index, not the SKU suffix.
	/// </summary>
	public void ChangeToCoin1()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(coin_pkg_3);
		}		
	}
	
	public void ChangeToCoin2()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(coin_pkg_4);
		}	
	}
	
	public void ChangeToCoin3()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{	
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(coin_pkg_5);	
		}	
	}
	
	public void ChangeToCoin4()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{	
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(coin_pkg_5);	
		}	
	}
	
	public void ChangeToCoin5()
	{	
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{				
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(coin_pkg_6);
		}	
	}
	
	public void ChangeToBumperMode_3()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{		
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(bumper_mode);
		}
	}
	
	public void ChangeToGoldenPin10_4()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{	
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(golden_pin_10);
		}	
	}
	
	public void ChangeToDoubleCoins_5()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{	
			
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(double_coins);	
		}	
	}
	
	public void ChangeToDeluxePack_5()
	{
		if (!purchaseDialog.isShowing() && !_alredyClickedBuyButton)
		{	
			
			_alredyClickedBuyButton = true;
		
			InAppPurchaseFacade.Instance.RequestPurchase(deluxe_pack);	
		}	
	}	

	#endregion

	/// <summary>
	/// Example: with 150 saved coins and a package Index of 500, this stores 650 and shows "Thank
	/// you for purchasing 500 coins!". The Save after the label update writes the sum to disk. The
	/// analytics value is Price cast to int, which drops any fraction, so 1.99 is sent as 1.
	/// </summary>
	private void PlaceOrder(int pCurrentCoins, int pPackageLoot, int pIndex)
	{	
		pCurrentCoins += pPackageLoot;	
		
		PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), pCurrentCoins);	
		
		// Show comes before SetType because Show reactivates every child, including the Yes and No
		// buttons, and SetType(OK) then hides them again; in the other order Show would bring them
		// back.
		purchaseDialog.Show();
		purchaseDialog.SetMessage("Thank you for purchasing " + pPackageLoot + " coins!");
		purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
		
		CoinsLabel.UpdateValue(pCurrentCoins);
		PlayerPrefs.Save();

		AdMobFacade.Instance.hide(); 
		
		GoogleAnalyticsFacade.trackEvent("Store", "Purchased", "Coins_" + pPackageLoot, (int)ProductJSONReader.Instance().Coins[pIndex].Price);
	}	
	
	private void CanceledOrder()
	{
		purchaseDialog.Show();
		purchaseDialog.SetMessage("Purchase canceled");
		purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
	}

	public void OnIAPInitialized ()
	{
	}
}
