/*
 * Exposes one parameterless entry point for each pin slot from 0 to 39. Each one turns the product
 * transform at that slot, using the pins-unlocked preference key, and then calls
 * ChangeButtonBuyMethod with the "Pin" string and the same index. All state lives in the
 * ObjectRotator base: the products collection and the two inherited helpers. Every method makes
 * the same two calls in the same order. The only thing that sets one method apart from another is
 * the index it hard-codes.
 */
using UnityEngine;

/// <summary>
/// Forty slots here match the 40-element Pins array that ProductJSONReader allocates. Adding a pin
/// means adding a method and making sure products is long enough for the new index.
/// </summary>
public class PinRotator : ObjectRotator
{
	/// <summary>
	/// The same literal picks the transform from products and is passed to ChangeButtonBuyMethod,
	/// so the two numbers must stay equal in every method.
	/// </summary>
	public void RotatePin0()
	{
		// The rotation always runs before the buy-button change; this order holds in every method
		// of the class.
		RotateProduct(products[0], 0, PlayerPrefsKeys.PinsUnlocked ); 
		// Only the index differs between pins; the "Pin" string is identical in all forty calls.
		ChangeButtonBuyMethod("Pin", 0);
	}
	/// <summary>
	/// From here to RotatePin39 the body is unchanged except for the index literal, which appears
	/// twice per method.
	/// </summary>
	public void RotatePin1()
	{
		// All pin methods pass the single PinsUnlocked key, so any per-pin distinction the base
		// makes can only come from the index argument.
		RotateProduct(products[1], 1, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 1);
	}
	public void RotatePin2()
	{
		RotateProduct(products[2], 2, PlayerPrefsKeys.PinsUnlocked );
		ChangeButtonBuyMethod("Pin", 2);
	}
	public void RotatePin3()
	{
		RotateProduct(products[3], 3, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 3);
	} 
	public void RotatePin4()
	{
		RotateProduct(products[4], 4, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 4);
	} 
	public void RotatePin5()
	{
		RotateProduct(products[5], 5, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 5);
	} 
	public void RotatePin6()
	{
		RotateProduct(products[6], 6, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 6);
	} 
	public void RotatePin7()
	{
		RotateProduct(products[7], 7, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 7);
	} 
	public void RotatePin8()
	{
		RotateProduct(products[8], 8, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 8);
	} 
	public void RotatePin9()
	{
		RotateProduct(products[9], 9, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 9);
	} 
	public void RotatePin10()
	{
		RotateProduct(products[10], 10, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 10);
	} 
	public void RotatePin11()
	{
		RotateProduct(products[11], 11, PlayerPrefsKeys.PinsUnlocked );  
		ChangeButtonBuyMethod("Pin", 11);
	} 
	public void RotatePin12()
	{
		RotateProduct(products[12], 12, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 12);
	} 
	public void RotatePin13()
	{
		RotateProduct(products[13], 13, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 13);
	} 
	public void RotatePin14()
	{
		RotateProduct(products[14], 14, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 14);
	} 
	public void RotatePin15()
	{
		RotateProduct(products[15], 15, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 15);
	} 
	public void RotatePin16()
	{
		RotateProduct(products[16], 16, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 16);
	} 
	public void RotatePin17()
	{
		RotateProduct(products[17], 17, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 17);
	} 
	public void RotatePin18()
	{
		RotateProduct(products[18], 18, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 18);
	} 
	/// <summary>
	/// Slots past 19 still read products at their own index, so the inherited collection must be
	/// filled up to the highest method that any button calls.
	/// </summary>
	public void RotatePin19()
	{
		RotateProduct(products[19], 19, PlayerPrefsKeys.PinsUnlocked );  
		ChangeButtonBuyMethod("Pin", 19);
	} 
	public void RotatePin20()
	{
		RotateProduct(products[20], 20, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 20);
	} 
	public void RotatePin21()
	{
		RotateProduct(products[21], 21, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 21);
	} 
	public void RotatePin22()
	{
		RotateProduct(products[22], 22, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 22);
	} 
	public void RotatePin23()
	{
		RotateProduct(products[23], 23, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 23);
	} 
	public void RotatePin24()
	{
		RotateProduct(products[24], 24, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 24);
	} 
	public void RotatePin25()
	{
		RotateProduct(products[25], 25, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 25);
	} 
	public void RotatePin26()
	{
		RotateProduct(products[26], 26, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 26);
	} 
	public void RotatePin27()
	{
		RotateProduct(products[27], 27, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 27);
	} 
	public void RotatePin28()
	{
		RotateProduct(products[28], 28, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 28);
	} 
	public void RotatePin29()
	{
		RotateProduct(products[29], 29, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 29);
	} 
	public void RotatePin30()
	{
		RotateProduct(products[30], 30, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 30);
	} 
	public void RotatePin31()
	{
		RotateProduct(products[31], 31, PlayerPrefsKeys.PinsUnlocked );  
		ChangeButtonBuyMethod("Pin", 31);
	} 
	public void RotatePin32()
	{
		RotateProduct(products[32], 32, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 32);
	} 
	public void RotatePin33()
	{
		RotateProduct(products[33], 33, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 33);
	} 
	public void RotatePin34()
	{
		RotateProduct(products[34], 34, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 34);
	} 
	public void RotatePin35()
	{
		RotateProduct(products[35], 35, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 35);
	} 
	public void RotatePin36()
	{
		RotateProduct(products[36], 36, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 36);
	} 
	public void RotatePin37()
	{
		RotateProduct(products[37], 37, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 37);
	} 
	public void RotatePin38()
	{
		RotateProduct(products[38], 38, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 38);
	} 
	/// <summary>
	/// This is the last slot, index 39. If products holds fewer than 40 entries, this read throws
	/// an out-of-range error before ChangeButtonBuyMethod is reached.
	/// </summary>
	public void RotatePin39()
	{
		RotateProduct(products[39], 39, PlayerPrefsKeys.PinsUnlocked ); 
		ChangeButtonBuyMethod("Pin", 39);
	} 
}
