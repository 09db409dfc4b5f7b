/*
 * Pin page of the store: binds the shared purchase flow in PurchaseProductManager to the pin
 * catalogue, the pin slots on screen and the pin unlock and activation keys. Start fills the base
 * fields and only then calls InitializeVariables, which reads all of them. Each ChangeToPinN opens
 * the buy dialog for catalogue position N, and each TogglePinN flips that pin's activation. The
 * pairs cover positions 0 to 39 and differ only in the number, apart from the log line in
 * ChangeToPin24.
 */
using UnityEngine;

public class PurchasePinsManager : PurchaseProductManager {

	public const string productName = "Pin";

	// Use this for initialization
	void Start() {
		// GameObject.Find matches by name, so the scene needs an active object called
		// StoreSceneManager with that component. The base class indexes gamePins and _productList
		// with the same position, so slot N must show catalogue entry N.
		_gameGoods = GameObject.Find("StoreSceneManager").GetComponent<StoreSceneManager>().gamePins;

		// Both keys name PlayerPrefs strings of space-separated product Index values. Pins in the
		// unlocked key are not offered for sale again, and pins in the activated key have their
		// toggle shown ON.
		_playerPrefsKeys = PlayerPrefsKeys.PinsUnlocked;
		_playerPrefsKeysActivated = PlayerPrefsKeys.PinsActivated;
		
		// StoreSceneManager fills the slot texts from the same reader's Pins, so the names and
		// prices on screen line up with what this page sells.
		_productJSONReader = ProductJSONReader.Instance();
		_productList = _productJSONReader.Pins;
		// _name prefixes the analytics label and goes to the achievement check, so a pin with
		// Index 7 is reported as Pin7.
		_name = productName;

		// Must run after the assignments above. It sets every pin slot OFF, then sets ON each slot
		// whose Index is found in the activated key.
		InitializeVariables();
	}

	/// <summary>
	/// The selection is stored first because, once the dialog is confirmed, ConfirmPurchase reads
	/// _selectedProduct for the Index to unlock and the price to deduct. This has the same effect
	/// as ChangeProduct(0).
	/// </summary>
	public void ChangeToPin0() {
		_selectedProduct = _productList[0];
		ChangeProductParameters(_selectedProduct);
	}

	/// <summary>
	/// Flips the stored activation of position 0 and sets its toggle to the result. Unlike the
	/// stage page, no other pin is switched off.
	/// </summary>
	public void TogglePin0() {
		ToggleProduct(0);
	}

	/// <summary>
	/// If pin 1 is already unlocked, ChangeProductParameters returns without showing a dialog, but
	/// the selection still changes.
	/// </summary>
	public void ChangeToPin1() {
		_selectedProduct = _productList[1];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin1() {
		ToggleProduct(1);
	}
	

	public void ChangeToPin2() {
		_selectedProduct = _productList[2];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin2() {
		ToggleProduct(2);
	}
	

	public void ChangeToPin3() {
		_selectedProduct = _productList[3];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin3() {
		ToggleProduct(3);
	}
	

	public void ChangeToPin4() {
		_selectedProduct = _productList[4];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin4() {
		ToggleProduct(4);
	}

	public void ChangeToPin5() {
		_selectedProduct = _productList[5];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin5() {
		ToggleProduct(5);
	}
	

	public void ChangeToPin6() {
		_selectedProduct = _productList[6];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin6() {
		ToggleProduct(6);
	}
	

	public void ChangeToPin7() {
		_selectedProduct = _productList[7];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin7() {
		ToggleProduct(7);
	}
	

	public void ChangeToPin8() {
		_selectedProduct = _productList[8];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin8() {
		ToggleProduct(8);
	}

	
	public void ChangeToPin9() {
		_selectedProduct = _productList[9];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin9() {
		ToggleProduct(9);
	}
	

	public void ChangeToPin10() {
		_selectedProduct = _productList[10];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin10() {
		ToggleProduct(10);
	}

	public void ChangeToPin11() {
		_selectedProduct = _productList[11];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin11() {
		ToggleProduct(11);
	}
	

	public void ChangeToPin12() {
		_selectedProduct = _productList[12];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin12() {
		ToggleProduct(12);
	}
	
	
	public void ChangeToPin13() {
		_selectedProduct = _productList[13];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin13() {
		ToggleProduct(13);
	}
	

	public void ChangeToPin14() {
		_selectedProduct = _productList[14];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin14() {
		ToggleProduct(14);
	}
	

	public void ChangeToPin15() {
		_selectedProduct = _productList[15];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin15() {
		ToggleProduct(15);
	}


	public void ChangeToPin16() {
		_selectedProduct = _productList[16];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin16() {
		ToggleProduct(16);
	}
	

	public void ChangeToPin17() {
		_selectedProduct = _productList[17];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin17() {
		ToggleProduct(17);
	}
	

	public void ChangeToPin18() {
		_selectedProduct = _productList[18];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin18() {
		ToggleProduct(18);
	}

	public void ChangeToPin19() {
		_selectedProduct = _productList[19];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin19() {
		ToggleProduct(19);
	}
	

	public void ChangeToPin20() {
		_selectedProduct = _productList[20];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin20() {
		ToggleProduct(20);
	}
	

	public void ChangeToPin21() {
		_selectedProduct = _productList[21];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin21() {
		ToggleProduct(21);
	}
	

	public void ChangeToPin22() {
		_selectedProduct = _productList[22];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin22() {
		ToggleProduct(22);
	}

	
	public void ChangeToPin23() {
		_selectedProduct = _productList[23];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin23() {
		ToggleProduct(23);
	}
	
	
	public void ChangeToPin24() {
		_selectedProduct = _productList[24];
		// Logs the catalogue Index before opening the dialog. This position is the only one that
		// does so.
		Debug.Log(_selectedProduct.Index);
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin24() {
		ToggleProduct(24);
	}
	
	public void ChangeToPin25() {
		_selectedProduct = _productList[25];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin25() {
		ToggleProduct(25);
	}
	
	
	public void ChangeToPin26() {
		_selectedProduct = _productList[26];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin26() {
		ToggleProduct(26);
	}

	public void ChangeToPin27() {
		_selectedProduct = _productList[27];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin27() {
		ToggleProduct(27);
	}


	public void ChangeToPin28() {
		_selectedProduct = _productList[28];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin28() {
		ToggleProduct(28);
	}

	public void ChangeToPin29() {
		_selectedProduct = _productList[29];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin29() {
		ToggleProduct(29);
	}
	
	
	public void ChangeToPin30() {
		_selectedProduct = _productList[30];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin30() {
		ToggleProduct(30);
	}
	
	
	public void ChangeToPin31() {
		_selectedProduct = _productList[31];
		ChangeProductParameters(_selectedProduct);
	}
	public void TogglePin31() {
		ToggleProduct(31);
	}
	
	public void ChangeToPin32() {
		_selectedProduct = _productList[32];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin32() {
		ToggleProduct(32);
	}

	public void ChangeToPin33() {
		_selectedProduct = _productList[33];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin33() {
		ToggleProduct(33);
	}
	
	public void ChangeToPin34() {
		_selectedProduct = _productList[34];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin34() {
		ToggleProduct(34);
	}


	public void ChangeToPin35() {
		_selectedProduct = _productList[35];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin35() {
		ToggleProduct(35);
	}	


	public void ChangeToPin36() {
		_selectedProduct = _productList[36];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin36() {
		ToggleProduct(36);
	}

	public void ChangeToPin37() {
		_selectedProduct = _productList[37];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin37() {
		ToggleProduct(37);
	}
	
	
	public void ChangeToPin38() {
		_selectedProduct = _productList[38];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void TogglePin38() {
		ToggleProduct(38);
	}
	
	
	/// <summary>
	/// This is the highest position bound here. A catalogue with fewer than 40 pins makes this
	/// indexer throw IndexOutOfRangeException.
	/// </summary>
	public void ChangeToPin39() {
		_selectedProduct = _productList[39];
		ChangeProductParameters(_selectedProduct);
	}
	/// <summary>
	/// ToggleProduct also reads _gameGoods[39], so the scene list needs 40 pin slots as well.
	/// </summary>
	public void TogglePin39() {
		ToggleProduct(39);
	}
	
}
