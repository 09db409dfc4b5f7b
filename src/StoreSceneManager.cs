/*
 * Store screen controller. Start writes each slot's name, price and description from the JSON
 * catalogue, then sets the buy and toggle buttons from the unlocked and activated keys. It also
 * shows the coin balance and closes the loading popup. Update returns to the main menu on Escape.
 * When a purchase manager reports a confirmed purchase, Update repeats the button and coin refresh
 * and clears the flags. Slots are matched to catalogue entries by list position.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreSceneManager : MonoBehaviour {

	public List<Transform> gameBalls;
	public List<Transform> gamePins;
	public List<Transform> gameStages;
	public List<Transform> gameCoins;

	public SpriteText coinsLabel;

	public PurchaseBallsManager purchaseBallsManager;
	public PurchasePinsManager purchasePinsManager;
	public PurchaseStagesManager purchaseStagesManager;
	public PurchaseCoinsManager purchaseCoinsManager;

	public Transform loadingPopup;
	public UISlider uiSlider;

	private Vector2 _buyButtonSize;
	private Vector2 _toggleButtonSize;

	// Use this for initialization
	void Start () {
		AchievementsManager.Instance.UnlockStoreAchievement();

		// Full button sizes are restored on every refresh, before an unlocked or locked slot
		// shrinks one of its buttons to 0 by 0.
		_toggleButtonSize = new Vector2(22.5f, 9.75f);
		_buyButtonSize = new Vector2(23.25f, 11.5f);

		uiSlider.GetKnob().SetState(1);

		// Slot texts are set only once, here. UpdateButtons runs again after purchases but does
		// not rewrite names or prices.
		InitializeCategoryButton(gameBalls, ProductJSONReader.Instance().Balls);
		InitializeCategoryButton(gamePins, ProductJSONReader.Instance().Pins);
		InitializeCategoryButton(gameStages, ProductJSONReader.Instance().Stages);
		InitializeCategoryButton(gameCoins, ProductJSONReader.Instance().Coins);
		UpdateButtons();
		UpdateCoinsLeft();

		Globals.Instance().ToggleChildren(false, loadingPopup);

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ReturnToMainMenu();
		}

		// A confirmed purchase on any of these three managers triggers one refresh, after which
		// all three flags are cleared.
		if( purchaseBallsManager.ConfirmedPurchase || purchasePinsManager.ConfirmedPurchase || purchaseStagesManager.ConfirmedPurchase) {
			UpdateButtons();
			UpdateCoinsLeft();
			purchaseBallsManager.ConfirmedPurchase = false;
			purchasePinsManager.ConfirmedPurchase = false;
			purchaseStagesManager.ConfirmedPurchase = false;
		}
	}

	public void ReturnToMainMenu() {

		if(loadingPopup != null) {
			Globals.Instance().ToggleChildren(true, loadingPopup);
		}
		// Application.LoadLevel loads the scene by name, so a scene called MainMenu must be in the
		// build.
		Application.LoadLevel("MainMenu");
	}

	void UpdateButtons() {
		UpdateCategoryButtons(gameBalls, ProductJSONReader.Instance().Balls, PlayerPrefsKeys.BallsUnlocked, PlayerPrefsKeys.BallsActivated);
		UpdateCategoryButtons(gamePins, ProductJSONReader.Instance().Pins, PlayerPrefsKeys.PinsUnlocked, PlayerPrefsKeys.PinsActivated);
		UpdateCategoryButtons(gameStages, ProductJSONReader.Instance().Stages, PlayerPrefsKeys.StagesUnlocked, PlayerPrefsKeys.StagesActive);
	}

	public void UpdateCoinsLeft() {
		coinsLabel.Text = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()).ToString();
	}

	void UpdateCategoryButtons(List<Transform> pTransformProducts, Product[] pJSONProducts, PlayerPrefsKeys pUnlocked, PlayerPrefsKeys pActivated) {

		for (int i = 0; i < pTransformProducts.Count; i++) {

			UIStateToggleBtn aux_GoodToggleButton = pTransformProducts[i].FindChild("GameGoodToggleButton").GetComponent<UIStateToggleBtn>();
			UIButton aux_GoodBuyButton = pTransformProducts[i].FindChild("GameGoodBuyButton").GetComponent<UIButton>();

			aux_GoodToggleButton.SetSize(_toggleButtonSize.x, _toggleButtonSize.y);
			aux_GoodBuyButton.SetSize(_buyButtonSize.x, _buyButtonSize.y);

			// For an owned product, the buy button, price text and coin icon are hidden, leaving
			// the toggle. Otherwise the toggle is hidden.
			if(ProductsManager.Instance.HasIndex(pJSONProducts[i].Index, pUnlocked)) {

				aux_GoodBuyButton.SetSize(0, 0);

				pTransformProducts[i].FindChild("GameGoodPriceText").GetComponent<SpriteText>().Text = string.Empty;
				pTransformProducts[i].FindChild("GameGoodCoin").GetComponent<PackedSprite>().SetSize(0, 0);
			}else{
				aux_GoodToggleButton.SetSize(0, 0);
			}

			bool isActive = ProductsManager.Instance.HasIndex(pJSONProducts[i].Index, pActivated);

			// The toggle state is set even while the toggle is hidden, so it already matches the
			// activated key once the product is bought.
			aux_GoodToggleButton.SetToggleState(((isActive) ? UIState.ON : UIState.OFF));
		}
	}

	void InitializeCategoryButton(List<Transform> pTransformProducts, Product[] pJSONProducts) {

		// The loop bound is the slot count, so each catalogue must have at least that many
		// entries.
		for (int i = 0; i < pTransformProducts.Count; i++) {
			
			pTransformProducts[i].FindChild("GameGoodNameText").GetComponent<SpriteText>().Text = pJSONProducts[i].Name.ToString();
			// Prices that are not a multiple of 10 get a US$ prefix, so 500 shows as 500 and 15
			// shows as US$ 15.
			pTransformProducts[i].FindChild("GameGoodPriceText").GetComponent<SpriteText>().Text = (pJSONProducts[i].Price % 10 != 0) ? ("US$ " + pJSONProducts[i].Price.ToString()) : pJSONProducts[i].Price.ToString();
			pTransformProducts[i].FindChild("GameGoodDescriptionText").GetComponent<SpriteText>().Text = pJSONProducts[i].Descrption.ToString();
		}
	}
}
