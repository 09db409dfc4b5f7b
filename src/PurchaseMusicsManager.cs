/*
 * Drives the music section of the store the same way the ball manager does. Start loads the music
 * goods, the music unlock and activation keys and the Musics product list into the inherited
 * fields, then calls InitializeVariables. Nine pairs of methods cover indices 0 to 8. Each
 * ChangeToMusic method selects entry N and passes it to ChangeProductParameters, and each
 * ToggleMusic method passes N to ToggleProduct.
 */
using UnityEngine;

public class PurchaseMusicsManager : PurchaseProductManager 
{
	public const string productName = "Music";
	
	// Use this for initialization
	void Start () 
	{
		// The object is still found by the name StoreSceneManager, but the component read from it
		// is NewStoreSceneManager. Without that component, GetComponent returns null and reading
		// gameMusics throws.
		_gameGoods = GameObject.Find("StoreSceneManager").GetComponent<NewStoreSceneManager>().gameMusics;
		_playerPrefsKeys = PlayerPrefsKeys.MusicsUnlocked;		
		_playerPrefsKeysActivated = PlayerPrefsKeys.MusicsActivated;		
		
		_productJSONReader = ProductJSONReader.Instance();
		_productList = _productJSONReader.Musics; 
		
		_name = productName;
		
		InitializeVariables();
		
		// Logs the list length once at start; the highest music index used below is 8, so Length
		// must be at least 9.
		Debug.Log(_productList.Length);
	}
	
	#region Music 0
	public void ChangeToMusic0()
	{
		Debug.Log("Musics array size: " + _productList.Length);
		
		_selectedProduct = _productList[0];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleMusic0()
	{
		ToggleProduct(0);
	}
	#endregion
	
	#region Music 1
	public void ChangeToMusic1()
	{	
		_selectedProduct = _productList[1];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleMusic1()
	{
		ToggleProduct(1);
	}
	#endregion
	
	#region Music 2
	public void ToggleMusic2()
	{
		ToggleProduct(2);
	}		
	
	public void ChangeToMusic2()
	{
		_selectedProduct = _productList[2];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion
	
	#region Music 3
	public void ToggleMusic3()
	{
		ToggleProduct(3);
	}		
	
	public void ChangeToMusic3()
	{
		_selectedProduct = _productList[3];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion 
	
	#region Music 4
	public void ToggleMusic4()
	{
		ToggleProduct(4);
	}		
	
	public void ChangeToMusic4()
	{
		_selectedProduct = _productList[4];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion
	
	#region Music 5
	public void ToggleMusic5()
	{
		ToggleProduct(5);
	}		
	
	public void ChangeToMusic5()
	{
		_selectedProduct = _productList[5];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion 
	
	#region Music 6
	public void ToggleMusic6()
	{
		ToggleProduct(6);
	}		
	
	public void ChangeToMusic6()
	{
		_selectedProduct = _productList[6];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion
	
	#region Music 7
	public void ToggleMusic7()
	{
		ToggleProduct(7);
	}		
	
	public void ChangeToMusic7()
	{
		_selectedProduct = _productList[7];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion 
	
	#region Music 8
	public void ToggleMusic8()
	{
		ToggleProduct(8);
	}		
	
	public void ChangeToMusic8()
	{
		_selectedProduct = _productList[8];
		ChangeProductParameters(_selectedProduct);
	}
	#endregion 
}
