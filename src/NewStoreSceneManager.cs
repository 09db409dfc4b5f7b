/*
 * Extends the base store manager with music and util categories. Start unlocks a store achievement
 * and starts the background music if it is silent. On the first Update it writes price labels for
 * each category, then shows either a toggle or a price per tile from the stored ownership data.
 * InitializeVariables is also public so that the category screen can refresh these states on each
 * switch. Doing the setup in Update means the Start methods of objects present at scene load,
 * which fill the tile lists, have already run.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewStoreSceneManager : StoreSceneManager {
    
    /// <summary>
    /// Makes the price setup in Update run once.
    /// </summary>
    private bool _initialized;
    public PurchaseMusicsManager purchaseMusicsManager;
    public PurchaseUtilsManager purchaseUtilsManager;
    
    public List<Transform> gameMusics;
    public List<Transform> gameUtils;
    
    public Transform bumperMode;
    public SpriteText deluxePackPrice;
    public SpriteText goldenPinPrice;
    
    void Start () {
        AchievementsManager.Instance.UnlockStoreAchievement();
        
        _initialized = false;
        if (!BgMusic.Instance.audio.isPlaying) {
            BgMusic.Instance.audio.Play();
        }
    }
    
    void Update () {
        if (!_initialized) {
            InitializeProductsPrices(gameBalls, purchaseBallsManager);
            InitializeProductsPrices(gamePins, purchasePinsManager);
            InitializeProductsPrices(gameMusics, purchaseMusicsManager);
            InitializeProductsPrices(gameCoins, purchaseCoinsManager);
            InitializeProductsPrices(gameUtils, purchaseUtilsManager);
            InitializeVariables();
            _initialized = true;
        }
    }
    
    public void InitializeVariables() {
        InitializeCategory(gameBalls, PlayerPrefsKeys.BallsActivated, PlayerPrefsKeys.BallsUnlocked, purchaseBallsManager);
        InitializeCategory(gamePins, PlayerPrefsKeys.PinsActivated, PlayerPrefsKeys.PinsUnlocked, purchasePinsManager);
        InitializeCategory(gameStages, PlayerPrefsKeys.StagesActive, PlayerPrefsKeys.StagesUnlocked, purchaseStagesManager);
        InitializeCategory(gameMusics, PlayerPrefsKeys.MusicsActivated, PlayerPrefsKeys.MusicsUnlocked, purchaseMusicsManager);
        InitializeUtils();
        UpdateCoinsLeft();
    }

    /// <summary>
    /// Tiles and products are matched by position, so the loop runs over the tile count and reads
    /// ProductList at the same index.
    /// </summary>
    private void InitializeProductsPrices(List<Transform> pGameProducts, PurchaseProductManager pPurchaseProductManager) {
        for (int i = 0; i < pGameProducts.Count; i++) {
            float price = pPurchaseProductManager.ProductList[i].Price;
            string priceText = string.Empty;
            // Only prices that are not multiples of 10 get a currency prefix: 0.99 shows US$0.99,
            // 50 shows 50, and -1 gives US$-1 before the tile is hidden below.
            if (price % 10 != 0) {
                priceText += "US$";
            }
            priceText += price.ToString();
            pGameProducts[i].FindChild("GameGoodPrice").GetComponent<SpriteText>().Text = priceText;
            // A price of -1 marks a product that is not offered, and its whole tile is hidden.
            if (price == -1) {
                Globals.Instance().ToggleChildren(false, pGameProducts[i]);
            }
        }
    }

    /// <summary>
    /// Loops over ProductList and indexes the tile list by the same i, so the list needs at least
    /// as many tiles. Ownership is looked up by the product's Index, not by i. Unlocked products
    /// show a toggle set from the active set and hide their price, locked ones show only the price,
    /// and products priced -1 show neither.
    /// </summary>
    private void InitializeCategory(List<Transform> pGameProducts, PlayerPrefsKeys pActive, PlayerPrefsKeys pUnlocked, PurchaseProductManager pPurchaseProductManager) {
        for (int i = 0; i < pPurchaseProductManager.ProductList.Length; i++) {
            if (pPurchaseProductManager.ProductList[i].Price != -1) {
                if (ProductsManager.Instance.HasIndex(pPurchaseProductManager.ProductList[i].Index, pUnlocked)) {
                    Globals.Instance().ToggleChildren(true, pGameProducts[i].FindChild("GameGoodToggleButton").transform);
                    Globals.Instance().ToggleChildren(false, pGameProducts[i].FindChild("GameGoodPrice").transform);
                    pGameProducts[i].FindChild("GameGoodToggleButton").GetComponent<UIStateToggleBtn>().SetToggleState(
                        ProductsManager.Instance.HasIndex(pPurchaseProductManager.ProductList[i].Index, pActive) ? UIState.ON : UIState.OFF);
                } else {
                    Globals.Instance().ToggleChildren(false, pGameProducts[i].FindChild("GameGoodToggleButton").transform);
                    Globals.Instance().ToggleChildren(true, pGameProducts[i].FindChild("GameGoodPrice").transform);
                }
            } else {
                Globals.Instance().ToggleChildren(false, pGameProducts[i].FindChild("GameGoodToggleButton").transform);
                Globals.Instance().ToggleChildren(false, pGameProducts[i].FindChild("GameGoodPrice").transform);
            }
        }
    }

    /// <summary>
    /// Bumper mode is treated as owned when its stored flag is not zero; its toggle state defaults
    /// to OFF when the activated flag is missing.
    /// </summary>
    private void InitializeUtils() {
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.HasBumperMode.ToString(), 0) != 0) {
            Globals.Instance().ToggleChildren(true, bumperMode.FindChild("GameGoodToggleButton").transform);
            Globals.Instance().ToggleChildren(false, bumperMode.FindChild("GameGoodPrice").transform);
            int toggleState = PlayerPrefs.GetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), (int)PlayerPrefsIntValues.False) == (int)PlayerPrefsIntValues.False ? UIState.OFF : UIState.ON;
            bumperMode.FindChild("GameGoodToggleButton").GetComponent<UIStateToggleBtn>().SetToggleState(toggleState);
        } else {
            Globals.Instance().ToggleChildren(false, bumperMode.FindChild("GameGoodToggleButton").transform);
            Globals.Instance().ToggleChildren(true, bumperMode.FindChild("GameGoodPrice").transform);
        }
        
        if (Globals.hasDeluxePack) {
            deluxePackPrice.Text = "yours";
        }
        // Any non-zero golden pin spawn frequency counts as owned.
        if (Globals.goldenPinSpawnFrequency != 0) {
            goldenPinPrice.Text = "yours";
        }
    }
}
