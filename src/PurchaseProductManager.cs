/*
 * Shared base for the store pages that sell products for coins. A subclass fills the slots, the
 * product list and the two keys, then calls InitializeVariables to match the toggles to the
 * activated key. Selecting a product stores _selectedProduct and, if it is not yet unlocked, opens
 * purchaseDialog either as a yes/no offer or as a not-enough-coins notice. ConfirmPurchase adds
 * the Index to both keys, deducts the price from CoinsLeft, saves, and raises ConfirmedPurchase so
 * the scene refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PurchaseProductManager : MonoBehaviour, IInAppPurchaseListener, IPurchaseDialogListener {

	public PurchaseDialog purchaseDialog;
	/// <summary>
	/// ConfirmPurchase sets this flag, and StoreSceneManager.Update polls it and clears it.
	/// InitializeVariables also clears it, including the call that ConfirmPurchase makes when
	/// storeSceneManager is assigned.
	/// </summary>
	public bool ConfirmedPurchase;
	private int _currentItemPrice;
	protected List<Transform> _gameGoods;
	protected Product _selectedProduct;
	protected ProductJSONReader _productJSONReader;
	protected Product[] _productList;
	protected PlayerPrefsKeys _playerPrefsKeys;
	protected PlayerPrefsKeys _playerPrefsKeysActivated;
	protected string _name;
	public NewStoreSceneManager storeSceneManager;

	public Product[] ProductList {
		get{
			return _productList;
		}
		private set{}
	}

	void Start () {
		InitializeVariables();
	}

	public void OnBillingSupported(string message) {
	}

	public void OnPurchaseCanceledItem(string item) {
	}

	public void OnPurchasedItem(string item) {
	}

	public void OnIAPInitialized() {
	}

	public virtual void ConfirmPurchase() {

		AchievementsManager.Instance.CheckBoughtProduct(_name);

		// The selected Index is inserted into the ascending list while it is copied. For example,
		// [1, 4] with Index 3 becomes "1 3 4 ", and [1, 2] with Index 5 becomes "1 2 5 ".
		List<int> goodsIndexList = ProductsManager.Instance.GetGoodsIndexList(_playerPrefsKeys);
		
		string aux_string = string.Empty;
		bool added = false;
		for (int i = 0; i < goodsIndexList.Count; i++) {
			
			if(!added && goodsIndexList[i] > _selectedProduct.Index) {
				aux_string += _selectedProduct.Index + " ";
				added = true;
			}
			aux_string += goodsIndexList[i] + " ";
			
			// An entry equal to the Index triggers neither branch, so a product that is already
			// listed is not written twice.
			if(goodsIndexList[i] < _selectedProduct.Index && i == goodsIndexList.Count - 1) 
				aux_string += _selectedProduct.Index + " ";
		}
		
		PlayerPrefs.SetString(_playerPrefsKeys.ToString(), aux_string);


		// The same insertion is applied to the activated key, so a bought product starts switched
		// on.
		List<int> activatedIndexList = ProductsManager.Instance.GetGoodsIndexList(_playerPrefsKeysActivated);
		
		aux_string = string.Empty;
		added = false;
		for (int i = 0; i < activatedIndexList.Count; i++) {
			
			if(!added && activatedIndexList[i] > _selectedProduct.Index) {
				aux_string += _selectedProduct.Index + " ";
				added = true;
			}
			aux_string += activatedIndexList[i] + " ";
			
			if(activatedIndexList[i] < _selectedProduct.Index && i == activatedIndexList.Count - 1) 
				aux_string += _selectedProduct.Index + " ";
		}
		
		PlayerPrefs.SetString(_playerPrefsKeysActivated.ToString(), aux_string);



		Debug.Log("Confirm Purchase");
		// Deducts the price cast to int, which drops any fraction. Save then writes all three
		// changed keys to storage.
		PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString()) - (int)_selectedProduct.Price);
		PlayerPrefs.Save();

		

		GoogleAnalyticsFacade.trackEvent("Store", "Purchased", _name + _selectedProduct.Index.ToString(), 0);

		ConfirmedPurchase = true;

		if( storeSceneManager != null) {
			storeSceneManager.InitializeVariables();
			InitializeVariables();
		}
	}
	
	public void CancelPurchase() {
		GoogleAnalyticsFacade.trackEvent("Store", "Cancelled", _name + _selectedProduct.Index.ToString(), 0);
	}

	protected void ChangeProductParameters(Product pProduct) {
		if(ShouldChangeProductParameters(pProduct)) {
			
			int coinsLeft = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinsLeft.ToString());
			purchaseDialog.SetListener(this);
			Debug.Log("coinsLeft = " + coinsLeft);
			purchaseDialog.Show();
			
			// Equality still allows buying: 100 coins for a 100-coin product gives the yes/no
			// dialog.
			if(coinsLeft >= pProduct.Price) {
				purchaseDialog.SetMessage("Would you like to buy " + _selectedProduct.Name + " \n for " + _selectedProduct.Price + " coins?");
				purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.YESNO);
			}else{
				purchaseDialog.SetMessage("You don't have enough coins.");
				purchaseDialog.SetType(PurchaseDialog.DialogTypeEnum.OK);
			}
		}
	}

	/// <summary>
	/// Products already in the unlocked key open no dialog at all. A subclass can override this to
	/// change that.
	/// </summary>
	protected virtual bool ShouldChangeProductParameters(Product pProduct) {
		return !ProductsManager.Instance.HasIndex(pProduct.Index, _playerPrefsKeys);
	}

	protected void ToggleProduct(int pIndex) {
		UIStateToggleBtn aux_GoodToggleButton = _gameGoods[pIndex].GetComponentInChildren<UIStateToggleBtn>();
		// pIndex is a list position rather than the product's Index, and the same position is used
		// for both _gameGoods and _productList.
		Product aux_product = _productList[pIndex];
		int aux_stateOfToggle = 0;

		aux_stateOfToggle = ProductsManager.Instance.ToggleProduct(aux_product, _playerPrefsKeysActivated) ? UIState.ON : UIState.OFF;
		
		aux_GoodToggleButton.SetToggleState(aux_stateOfToggle);
	}

	protected void DisableToggleButton(int pIndex) {
		UIStateToggleBtn aux_GoodToggleButton = _gameGoods[pIndex].GetComponentInChildren<UIStateToggleBtn>();
		aux_GoodToggleButton.SetToggleState(UIState.OFF);
	}

	protected void InitializeVariables() {
		
		ConfirmedPurchase = false;
		
		// All slots are set OFF first, so a product missing from the activated key cannot stay ON
		// from an earlier state.
		for (int i = 0; i < _gameGoods.Count; i++) {
			
			UIStateToggleBtn aux_GoodToggleButton = _gameGoods[i].FindChild("GameGoodToggleButton").GetComponent<UIStateToggleBtn>();
			
			if(aux_GoodToggleButton != null) {
				aux_GoodToggleButton.SetToggleState(UIState.OFF);
			}
		}
		
		List<int> activatedIndexList = ProductsManager.Instance.GetGoodsIndexList(_playerPrefsKeysActivated);
		
		foreach (int activatedIndex in activatedIndexList) {
			
			for (int i = 0; i < _gameGoods.Count; i++) {
				
				// i runs up to _gameGoods.Count but also indexes _productList, so the catalogue
				// needs at least as many entries as there are slots.
				if (_productList[i].Index == activatedIndex) {
					UIStateToggleBtn aux_GoodToggleButton = _gameGoods[i].FindChild("GameGoodToggleButton").GetComponent<UIStateToggleBtn>();
					
					if(aux_GoodToggleButton != null) {
						aux_GoodToggleButton.SetToggleState(UIState.ON);
					}
				}
			}
		}
	}

	public void ChangeProduct(int pIndex) {
		_selectedProduct = _productList[pIndex];
		ChangeProductParameters(_selectedProduct);
	}
}
