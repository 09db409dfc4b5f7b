/*
 * Drives the ball section of the store. Start fills the shared fields inherited from
 * PurchaseProductManager with the ball goods, the ball unlock and activation preference keys and
 * the Balls product list, then hands over to the inherited InitializeVariables. Each ball slot
 * then has a pair of parameterless public methods, each fixed to one list index. ChangeToBallN
 * stores entry N as the selected product and passes it to ChangeProductParameters, while
 * ToggleBallN passes only the index N to ToggleProduct. All of them read _productList, which Start
 * sets, and every index they use, up to 59, must exist in the Balls list.
 */
using UnityEngine;

public class PurchaseBallsManager : PurchaseProductManager 
{
	/// <summary>
	/// Being const, the value is fixed at compile time, and Start copies it into the inherited
	/// _name.
	/// </summary>
	public const string productName = "Ball";
	
	// Use this for initialization
	void Start () 
	{
		// Looks up the scene object by the exact name StoreSceneManager. If no such object exists,
		// Find returns null and the chained GetComponent call throws a NullReferenceException,
		// which stops Start before any later field is set.
		_gameGoods = GameObject.Find("StoreSceneManager").GetComponent<StoreSceneManager>().gameBalls;
		_playerPrefsKeys = PlayerPrefsKeys.BallsUnlocked;		
		_playerPrefsKeysActivated = PlayerPrefsKeys.BallsActivated;		
		
		// The reader comes from its static Instance() accessor and is kept in the inherited field.
		// _productList then takes its Balls collection, which is the list every ChangeToBall
		// method indexes into.
		_productJSONReader = ProductJSONReader.Instance();
		_productList = _productJSONReader.Balls;
		
		_name = productName;
	
		// Called only after all five fields above are assigned, so if InitializeVariables reads
		// them it sees the ball values rather than whatever they held before Start.
		InitializeVariables();
	}
	
	#region Ball 0
	/// <summary>
	/// Index 0 is the first ball. The assignment to _selectedProduct comes before
	/// ChangeProductParameters, so the inherited field already holds this product while that call
	/// runs, and it stays set afterwards.
	/// </summary>
	public void ChangeToBall0()
	{
		_selectedProduct = _productList[0];
		ChangeProductParameters(_selectedProduct);
	}
	
	/// <summary>
	/// Unlike ChangeToBall0, this leaves _selectedProduct alone and gives ToggleProduct only the
	/// index; turning 0 into a product is left to ToggleProduct.
	/// </summary>
	public void ToggleBall0()
	{
		ToggleProduct(0);
	}
	#endregion
	
	#region Ball 1
	/// <summary>
	/// The hard-coded 1 here and in ToggleBall1 must agree with this ball's position in the Balls
	/// list; reordering that list changes which ball each pair of methods addresses.
	/// </summary>
	public void ChangeToBall1()
	{
		_selectedProduct = _productList[1];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall1()
	{
		ToggleProduct(1);
	}
	#endregion
	
	#region Ball 2
	public void ChangeToBall2()
	{
		
		_selectedProduct = _productList[2];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall2()
	{
		ToggleProduct(2);
	}
	#endregion
	
	#region Ball 3
	public void ChangeToBall3()
	{		
		_selectedProduct = _productList[3];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall3()
	{
		ToggleProduct(3);
	}	
	#endregion 
	
	#region Ball 4
	public void ChangeToBall4()
	{		
		_selectedProduct = _productList[4];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall4()
	{
		ToggleProduct(4);
	}	
	#endregion 
	
	#region Ball 5
	public void ChangeToBall5()
	{		
		_selectedProduct = _productList[5];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall5()
	{
		ToggleProduct(5);
	}	
	#endregion
	
	#region Ball 6
	/// <summary>
	/// Selecting ball 6 overwrites whatever product the previous ChangeToBall call selected,
	/// because only one selection is held, in the single _selectedProduct field.
	/// </summary>
	public void ChangeToBall6()
	{				
		_selectedProduct = _productList[6];
		ChangeProductParameters(_selectedProduct);
	}
	
	/// <summary>
	/// Nothing here requires ChangeToBall6 to have run first; the index is passed directly.
	/// </summary>
	public void ToggleBall6()
	{
		ToggleProduct(6);
	}	
	#endregion
	
	#region Ball 7
	public void ChangeToBall7()
	{		
		_selectedProduct = _productList[7];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall7()
	{
		ToggleProduct(7);
	}
	#endregion 
	
	#region Ball 8
	public void ChangeToBall8()
	{		
		_selectedProduct = _productList[8];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall8()
	{
		ToggleProduct(8);
	}	
	#endregion 
	
	#region Ball 9
	public void ChangeToBall9()
	{		
		_selectedProduct = _productList[9];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall9()
	{
		ToggleProduct(9);
	}	
	#endregion
	
	#region Ball 10
	/// <summary>
	/// ChangeToBall10 reads the eleventh entry, _productList[10]. The number in each method name
	/// equals the index it uses, from 0 to 59.
	/// </summary>
	public void ChangeToBall10()
	{				
		_selectedProduct = _productList[10];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall10()
	{
		ToggleProduct(10);
	}	
	#endregion
	
	#region Ball 11
	public void ChangeToBall11()
	{		
		_selectedProduct = _productList[11];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall11()
	{
		ToggleProduct(11);
	}
	#endregion 
	
	#region Ball 12
	public void ChangeToBall12()
	{		
		_selectedProduct = _productList[12];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall12()
	{
		ToggleProduct(12);
	}	
	#endregion 
	
	#region Ball 13
	public void ChangeToBall13()
	{		
		_selectedProduct = _productList[13];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall13()
	{
		ToggleProduct(13);
	}	
	#endregion
	
	#region Ball 14
	/// <summary>
	/// Ball 14 is the fifteenth entry. If the list held only 14 balls, this line would throw
	/// IndexOutOfRangeException and ChangeProductParameters would not be called.
	/// </summary>
	public void ChangeToBall14()
	{				
		_selectedProduct = _productList[14];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall14()
	{
		ToggleProduct(14);
	}	
	#endregion
	
	#region Ball 15
	public void ChangeToBall15()
	{		
		_selectedProduct = _productList[15];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall15()
	{
		ToggleProduct(15);
	}
	#endregion 
	
	#region Ball 16
	public void ChangeToBall16()
	{		
		_selectedProduct = _productList[16];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall16()
	{
		ToggleProduct(16);
	}	
	#endregion 
	
	#region Ball 17
	public void ChangeToBall17()
	{		
		_selectedProduct = _productList[17];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall17()
	{
		ToggleProduct(17);
	}	
	#endregion
	
	#region Ball 18
	public void ChangeToBall18()
	{				
		_selectedProduct = _productList[18];
		ChangeProductParameters(_selectedProduct);
	}
	
	/// <summary>
	/// ToggleBall18 passes 18; like every Toggle method it returns nothing to its caller.
	/// </summary>
	public void ToggleBall18()
	{
		ToggleProduct(18);
	}	
	#endregion
	
	#region Ball 19
	public void ChangeToBall19()
	{		
		_selectedProduct = _productList[19];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall19()
	{
		ToggleProduct(19);
	}
	#endregion 
	
	#region Ball 20
	public void ChangeToBall20()
	{		
		_selectedProduct = _productList[20];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall20()
	{
		ToggleProduct(20);
	}	
	#endregion 
	
	#region Ball 21
	public void ChangeToBall21()
	{		
		_selectedProduct = _productList[21];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall21()
	{
		ToggleProduct(21);
	}	
	#endregion
	
	#region Ball 22
	/// <summary>
	/// Each region holds exactly one ChangeTo method and one Toggle method for the same index. A
	/// new ball after 59 would need both, with the next number.
	/// </summary>
	public void ChangeToBall22()
	{				
		_selectedProduct = _productList[22];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall22()
	{
		ToggleProduct(22);
	}	
	#endregion
	
	#region Ball 23
	public void ChangeToBall23()
	{		
		_selectedProduct = _productList[23];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall23()
	{
		ToggleProduct(23);
	}
	#endregion 
	
	#region Ball 24
	public void ChangeToBall24()
	{		
		_selectedProduct = _productList[24];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall24()
	{
		ToggleProduct(24);
	}	
	#endregion 
	
	#region Ball 25
	public void ChangeToBall25()
	{		
		_selectedProduct = _productList[25];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall25()
	{
		ToggleProduct(25);
	}	
	#endregion
	
	#region Ball 26
	public void ChangeToBall26()
	{				
		_selectedProduct = _productList[26];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall26()
	{
		ToggleProduct(26);
	}	
	#endregion
	
	#region Ball 27
	public void ChangeToBall27()
	{		
		_selectedProduct = _productList[27];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall27()
	{
		ToggleProduct(27);
	}
	#endregion 
	
	#region Ball 28
	public void ChangeToBall28()
	{		
		_selectedProduct = _productList[28];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall28()
	{
		ToggleProduct(28);
	}	
	#endregion 
	
	#region Ball 29
	public void ChangeToBall29()
	{		
		_selectedProduct = _productList[29];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall29()
	{
		ToggleProduct(29);
	}	
	#endregion
	
	#region Ball 30
	/// <summary>
	/// Index 30 here points into the Balls list only. The inherited _productList belongs to each
	/// instance, so the Musics list held by PurchaseMusicsManager does not affect it.
	/// </summary>
	public void ChangeToBall30()
	{				
		_selectedProduct = _productList[30];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall30()
	{
		ToggleProduct(30);
	}	
	#endregion
	
	#region Ball 31
	public void ChangeToBall31()
	{		
		_selectedProduct = _productList[31];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall31()
	{
		ToggleProduct(31);
	}
	#endregion 
	
	#region Ball 32
	public void ChangeToBall32()
	{		
		_selectedProduct = _productList[32];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall32()
	{
		ToggleProduct(32);
	}	
	#endregion 
	
	#region Ball 33
	public void ChangeToBall33()
	{		
		_selectedProduct = _productList[33];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall33()
	{
		ToggleProduct(33);
	}	
	#endregion
	
	#region Ball 34
	public void ChangeToBall34()
	{				
		_selectedProduct = _productList[34];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall34()
	{
		ToggleProduct(34);
	}	
	#endregion
	
	#region Ball 35
	public void ChangeToBall35()
	{		
		_selectedProduct = _productList[35];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall35()
	{
		ToggleProduct(35);
	}
	#endregion 
	
	#region Ball 36
	public void ChangeToBall36()
	{		
		_selectedProduct = _productList[36];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall36()
	{
		ToggleProduct(36);
	}	
	#endregion 
	
	#region Ball 37
	public void ChangeToBall37()
	{		
		_selectedProduct = _productList[37];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall37()
	{
		ToggleProduct(37);
	}	
	#endregion
	
	#region Ball 38
	/// <summary>
	/// The assignment happens before the call, so if ChangeProductParameters throws,
	/// _selectedProduct still points to ball 38.
	/// </summary>
	public void ChangeToBall38()
	{				
		_selectedProduct = _productList[38];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall38()
	{
		ToggleProduct(38);
	}	
	#endregion
	
	#region Ball 39
	public void ChangeToBall39()
	{		
		_selectedProduct = _productList[39];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall39()
	{
		ToggleProduct(39);
	}
	#endregion 
	
	#region Ball 40
	public void ChangeToBall40()
	{		
		_selectedProduct = _productList[40];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall40()
	{
		ToggleProduct(40);
	}	
	#endregion 
	
	#region Ball 41
	public void ChangeToBall41()
	{		
		_selectedProduct = _productList[41];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall41()
	{
		ToggleProduct(41);
	}	
	#endregion
	
	#region Ball 42
	public void ChangeToBall42()
	{				
		_selectedProduct = _productList[42];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall42()
	{
		ToggleProduct(42);
	}	
	#endregion
	
	#region Ball 43
	public void ChangeToBall43()
	{		
		_selectedProduct = _productList[43];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall43()
	{
		ToggleProduct(43);
	}
	#endregion 
	
	#region Ball 44
	public void ChangeToBall44()
	{		
		_selectedProduct = _productList[44];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall44()
	{
		ToggleProduct(44);
	}	
	#endregion 
	
	#region Ball 45
	public void ChangeToBall45()
	{		
		_selectedProduct = _productList[45];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall45()
	{
		ToggleProduct(45);
	}	
	#endregion
	
	#region Ball 46
	/// <summary>
	/// Reads _productList[46]. A Balls list of 60 entries covers every index these methods use, 0
	/// to 59.
	/// </summary>
	public void ChangeToBall46()
	{				
		_selectedProduct = _productList[46];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall46()
	{
		ToggleProduct(46);
	}	
	#endregion
	
	#region Ball 47
	public void ChangeToBall47()
	{		
		_selectedProduct = _productList[47];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall47()
	{
		ToggleProduct(47);
	}
	#endregion 
	
	#region Ball 48
	public void ChangeToBall48()
	{		
		_selectedProduct = _productList[48];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall48()
	{
		ToggleProduct(48);
	}	
	#endregion 
	
	#region Ball 49
	public void ChangeToBall49()
	{		
		_selectedProduct = _productList[49];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall49()
	{
		ToggleProduct(49);
	}	
	#endregion
	
	#region Ball 50
	public void ChangeToBall50()
	{				
		_selectedProduct = _productList[50];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall50()
	{
		ToggleProduct(50);
	}	
	#endregion
	
	#region Ball 51
	public void ChangeToBall51()
	{		
		_selectedProduct = _productList[51];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall51()
	{
		ToggleProduct(51);
	}
	#endregion 
	
	#region Ball 52
	public void ChangeToBall52()
	{		
		_selectedProduct = _productList[52];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall52()
	{
		ToggleProduct(52);
	}	
	#endregion 
	
	#region Ball 53
	public void ChangeToBall53()
	{		
		_selectedProduct = _productList[53];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall53()
	{
		ToggleProduct(53);
	}	
	#endregion
	
	#region Ball 54
	public void ChangeToBall54()
	{				
		_selectedProduct = _productList[54];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall54()
	{
		ToggleProduct(54);
	}	
	#endregion
	
	#region Ball 55
	public void ChangeToBall55()
	{		
		_selectedProduct = _productList[55];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall55()
	{
		ToggleProduct(55);
	}
	#endregion 
	
	#region Ball 56
	public void ChangeToBall56()
	{		
		_selectedProduct = _productList[56];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall56()
	{
		ToggleProduct(56);
	}	
	#endregion 
	
	#region Ball 57
	public void ChangeToBall57()
	{		
		_selectedProduct = _productList[57];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall57()
	{
		ToggleProduct(57);
	}	
	#endregion
	
	#region Ball 58
	public void ChangeToBall58()
	{				
		_selectedProduct = _productList[58];
		ChangeProductParameters(_selectedProduct);
	}
	
	public void ToggleBall58()
	{
		ToggleProduct(58);
	}	
	#endregion
	
	#region Ball 59
	/// <summary>
	/// Last ball slot: _productList[59] is the sixtieth entry, so the Balls list needs at least 60
	/// items for this method to succeed.
	/// </summary>
	public void ChangeToBall59()
	{		
		_selectedProduct = _productList[59];
		ChangeProductParameters(_selectedProduct);
	}
	
	/// <summary>
	/// Toggles the last slot with index 59, matching ChangeToBall59 above.
	/// </summary>
	public void ToggleBall59()
	{
		ToggleProduct(59);
	}
	#endregion
}
