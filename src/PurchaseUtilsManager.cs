/*
 * Sells items from the Utils catalog. A buy button selects one of three list entries, and
 * ConfirmPurchase adds to a stored count and takes the price from the coin balance. This class
 * also flips the stored bumper-mode setting together with its toggle button and a static flag.
 */
using UnityEngine;

public class PurchaseUtilsManager : PurchaseProductManager
{
    public const string productName = "InstaBumper";
    public const int goldenPinFrequencyIndex = 4;
    public const int deluxePackIndex = 5;
    public const int bumperModeIndex = 3;

    public UIStateToggleBtn bumperToggle;

    void Start()
    {
        // Finds the scene object by name, so an object named StoreSceneManager must exist when
        // Start runs.
        _gameGoods = GameObject.Find("StoreSceneManager").GetComponent<StoreSceneManager>().gameBalls;
        _playerPrefsKeys = PlayerPrefsKeys.InstaBumperCount;
        _playerPrefsKeysActivated = PlayerPrefsKeys.BallsActivated;
        _productJSONReader = ProductJSONReader.Instance();
        _productList = _productJSONReader.Utils;
        _name = productName;

        ConfirmedPurchase = false;
    }

    protected override bool ShouldChangeProductParameters(Product pProduct)
    {
        return true;
    }

    /// <summary>
    /// Invoked by name from the buy button, which ObjectRotator hooks to this script.
    /// </summary>
    public void ChangeToInstaBumper0()
    {
        _selectedProduct = _productList[0];
        ChangeProductParameters(_selectedProduct);
    }


    public void ChangeToInstaBumper1()
    {
        _selectedProduct = _productList[1];
        ChangeProductParameters(_selectedProduct);
    }


    public void ChangeToInstaBumper2()
    {
        // The highest selector reads _productList[2], so the Utils list needs at least three
        // entries.
        _selectedProduct = _productList[2];
        ChangeProductParameters(_selectedProduct);
    }

    public void ToggleBumperMode()
    {
        // A missing key reads as PlayerPrefsIntValues.False, so the first call switches bumper
        // mode on.
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), (int)PlayerPrefsIntValues.False) == (int)PlayerPrefsIntValues.False)
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), (int)PlayerPrefsIntValues.True);
            bumperToggle.SetToggleState(UIState.ON);
            Globals.bumperModeActivated = true;
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), (int)PlayerPrefsIntValues.False);
            bumperToggle.SetToggleState(UIState.OFF);
            Globals.bumperModeActivated = false;
        }

        PlayerPrefs.Save();
    }

    public override void ConfirmPurchase()
    {
        int coinsQuantity = PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 0);
        // The selected product's Index is added as the quantity. Example: a stored count of 2,
        // Index 5, Price 30 and 100 coins leave a count of 7 and 70 coins. The price is cast to
        // int, dropping any fraction.
        coinsQuantity = coinsQuantity + _selectedProduct.Index;
        PlayerPrefs.SetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), coinsQuantity);

        int coinsLeft = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString(), 0);
        coinsLeft -= (int)_selectedProduct.Price;
        PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), coinsLeft);

        PlayerPrefs.Save();

        // The analytics label joins the name and Index, for example InstaBumper5.
        GoogleAnalyticsFacade.trackEvent("Store", "Purchased", _name + _selectedProduct.Index.ToString(), 0);
        storeSceneManager.UpdateCoinsLeft();
    }

}
