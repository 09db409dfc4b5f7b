/*
 * Stage page of the store, set up like the pin page but using the stage slots, the stage catalogue
 * and the stage keys, with three stages. Each ToggleStageN flips stage N, then removes the other
 * two stages from the activated key and sets their toggles OFF.
 */
using UnityEngine;

public class PurchaseStagesManager : PurchaseProductManager {

	public const string productName = "Stage";

	// Use this for initialization
	void Start() {
		_gameGoods = GameObject.Find("StoreSceneManager").GetComponent<StoreSceneManager>().gameStages;

		_playerPrefsKeys = PlayerPrefsKeys.StagesUnlocked;
		_playerPrefsKeysActivated = PlayerPrefsKeys.StagesActive;

		_productJSONReader = ProductJSONReader.Instance();
		_productList = _productJSONReader.Stages;
		_name = productName;

		InitializeVariables();
	}

	public void ChangeToStage0() {
		_selectedProduct = _productList[0];
		ChangeProductParameters(_selectedProduct);
	}

	public void ToggleStage0() {

		ToggleProduct(0);
		// Stages 1 and 2 are cleared only when they are unlocked. A locked stage already has its
		// toggle hidden by StoreSceneManager.
		if (ProductsManager.Instance.HasIndex(1, _playerPrefsKeys)) {
			ProductsManager.Instance.RemoveIndex(1, _playerPrefsKeysActivated);
			DisableToggleButton(1);
		}

		if (ProductsManager.Instance.HasIndex(2, _playerPrefsKeys)) {
			ProductsManager.Instance.RemoveIndex(2, _playerPrefsKeysActivated);
			DisableToggleButton(2);
		}
	}

	public void ChangeToStage1() {
		_selectedProduct = _productList[1];
		ChangeProductParameters(_selectedProduct);
	}

	public void ToggleStage1() {
		ToggleProduct(1);
		// Stage 0 is removed and its button turned OFF without any unlock check.
		ProductsManager.Instance.RemoveIndex(0, _playerPrefsKeysActivated);

		if (ProductsManager.Instance.HasIndex(2, _playerPrefsKeys)) {
			ProductsManager.Instance.RemoveIndex(2, _playerPrefsKeysActivated);
			DisableToggleButton(2);
		}

		DisableToggleButton(0);
	}

	public void ChangeToStage2() {
		_selectedProduct = _productList[2];
		ChangeProductParameters(_selectedProduct);
	}

	public void ToggleStage2() {
		ToggleProduct(2);
		ProductsManager.Instance.RemoveIndex(0, _playerPrefsKeysActivated);

		if (ProductsManager.Instance.HasIndex(1, _playerPrefsKeys)) {
			ProductsManager.Instance.RemoveIndex(1, _playerPrefsKeysActivated);
			DisableToggleButton(1);
		}

		DisableToggleButton(0);
	}

}
