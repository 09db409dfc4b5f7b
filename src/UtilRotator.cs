/*
 * Drives the utility shelf. Seven parameterless methods turn products[0..6] and point the buy
 * button at a purchase prefix. The overrides choose what the info panel displays and whether the
 * buy button appears. Slots 0 to 2 use the two-argument buy call, and slots 3 to 6 also pass
 * purchaseCoinsManager. Buy-button visibility comes from a saved flag or a Globals value for three
 * keys, and is unconditional for every other key.
 */
using UnityEngine;

public class UtilRotator : ObjectRotator
{ 
	public PurchaseCoinsManager purchaseCoinsManager;

	public void RotateUtil0()
	{ 
		// Slots 0, 1, 2 and 6 pass BallsUnlocked, which ShouldShowBuyButton below does not check,
		// so their buy button is always shown.
		RotateProduct(products[0], 0, PlayerPrefsKeys.BallsUnlocked ); 
		ChangeButtonBuyMethod("InstaBumper", 0);
	}

	public void RotateUtil1()
	{
		RotateProduct(products[1],  1, PlayerPrefsKeys.BallsUnlocked ); 
		ChangeButtonBuyMethod("InstaBumper", 1);

	}

	public void RotateUtil2()
	{ 
		RotateProduct(products[2], 2, PlayerPrefsKeys.BallsUnlocked ); 
		ChangeButtonBuyMethod("InstaBumper", 2);
	}
	public void RotateUtil3()
	{ 
		RotateProduct(products[3], 3, PlayerPrefsKeys.HasBumperMode ); 
		// From slot 3 on, the third argument hands purchaseCoinsManager to ChangeButtonBuyMethod.
		ChangeButtonBuyMethod("BumperMode_", 3, purchaseCoinsManager);
	}
	public void RotateUtil4()
	{ 
		RotateProduct(products[4], 4, PlayerPrefsKeys.GoldenPinFrequency ); 
		ChangeButtonBuyMethod("GoldenPin10_", 4, purchaseCoinsManager);
	}
	public void RotateUtil5()
	{ 
		RotateProduct(products[5], 5, PlayerPrefsKeys.HasDeluxePack ); 
		ChangeButtonBuyMethod("DeluxePack_", 5, purchaseCoinsManager);
	}
	public void RotateUtil6()
	{ 
		RotateProduct(products[6], 6, PlayerPrefsKeys.BallsUnlocked ); 
		// Slot 6 reuses slot 5's "DeluxePack_" prefix but passes BallsUnlocked instead of
		// HasDeluxePack.
		ChangeButtonBuyMethod("DeluxePack_", 6, purchaseCoinsManager);
	}

	/// <summary>
	/// "new" hides the base method without overriding it, and the body only forwards to the base,
	/// so behaviour is the same as calling the base directly.
	/// </summary>
	protected new void RotateProduct(Transform pTargetProduct, int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
	{
		base.RotateProduct (pTargetProduct, pIndex, pPlayerPrefsKeys);
	}

	protected override void ShowProductInfo(int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
	{
		// Name and description come from purchaseProductManager.ProductList at the slot index, so
		// that list must line up with products.
		info.FindChild("ProductNameText").GetComponent<SpriteText>().Text = purchaseProductManager.ProductList[pIndex].Name;
		info.FindChild("ProductDescriptionText").GetComponent<SpriteText>().Text = purchaseProductManager.ProductList[pIndex].Descrption;
		if (ShouldShowBuyButton(pIndex, pPlayerPrefsKeys))
		{
			Globals.Instance().ToggleChildren(true, info.FindChild("ButtonBuy").transform); 
		}
		else
		{
			Globals.Instance().ToggleChildren(false, info.FindChild("ButtonBuy").transform); 
		}

	}


	/// <summary>
	/// Golden pin offers are sellable only while Globals.goldenPinSpawnFrequency is exactly 0.
	/// Bumper mode and the deluxe pack are sellable while their saved flag is 0 or has never been
	/// set. Any other key returns true.
	/// </summary>
	protected override bool ShouldShowBuyButton(int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
	{
		if (pPlayerPrefsKeys.Equals(PlayerPrefsKeys.GoldenPinFrequency))
		{
			return Globals.goldenPinSpawnFrequency == 0f;
		}

		if (pPlayerPrefsKeys.Equals(PlayerPrefsKeys.HasBumperMode))
		{
			return PlayerPrefs.GetInt(PlayerPrefsKeys.HasBumperMode.ToString(), 0) == 0;
		}

		if (pPlayerPrefsKeys.Equals(PlayerPrefsKeys.HasDeluxePack))
		{
			return PlayerPrefs.GetInt(PlayerPrefsKeys.HasDeluxePack.ToString(), 0) == 0;
		}

		return true;
	}
}
