/*
 * A lazily created single instance holds the indices of the ball products that can be bought,
 * together with a display name for each index. It also holds a set of price constants. The
 * constructor fills BuyableBalls from the index constants, and GetBallName maps the same constants
 * to names, so adding a ball means updating both places and the constant list.
 */
using System.Collections.Generic;

public class Prices
{

	/// <summary>
	/// The constructor is private, so Instance() is the only way to get a Prices object. The list
	/// order set here (2, then 5 through 13) is the order every caller sees.
	/// </summary>
	private Prices()
	{
		BuyableBalls = new List<int>();
		BuyableBalls.Add(index3PumpkinBall);
		BuyableBalls.Add(index6Ball);
		BuyableBalls.Add(index7DiceBall);
		BuyableBalls.Add(index8WatermelonBall);
		BuyableBalls.Add(index9EyeBall);
		BuyableBalls.Add(index10RedWhiteBall);
		BuyableBalls.Add(index11StarredBall);
		BuyableBalls.Add(index12BunnyShooterBall);
		BuyableBalls.Add(index13FireworksBall);
		BuyableBalls.Add(index14BallEight); 
	}

	/// <summary>
	/// This stays null until the first Instance() call creates the object. After that, every call
	/// returns the same object and the same BuyableBalls list.
	/// </summary>
	private static Prices _instance = null;


	/// <summary>
	/// The setter is private, but the List is handed out by reference, so an Add or Remove through
	/// it is seen by every caller of Instance().
	/// </summary>
	public List<int> BuyableBalls { get; private set; }

	public static Prices Instance()
	{
		if (_instance == null)
		{
			_instance = new Prices();
		}
		return _instance; 
	}

	/// <summary>
	/// Chooses a name by matching the index against the constants below. Any other value, for
	/// example 0, 3 or 14, returns "Error!" instead of throwing.
	/// </summary>
	public string GetBallName(int pBallIndex)
	{
		string name = string.Empty;
		switch (pBallIndex)
		{
			case index3PumpkinBall: name = "Pumpkin ball"; break;  
			case index6Ball: name = "ball n 6"; break;   
			case index7DiceBall: name = "Dice ball"; break;   
			case index8WatermelonBall: name = "Watermelon Ball"; break;   
			case index9EyeBall: name = "Eye Ball"; break;   
			case index10RedWhiteBall: name = "Red`n White Ball"; break;   
			case index11StarredBall: name = "Starred Ball"; break;   
			case index12BunnyShooterBall: name = "Bunny Shooter ball"; break;   
			case index13FireworksBall: name = "Fireworks ball"; break;   
			case index14BallEight: name = "Number 8 Snooker Ball"; break;   
			default: name = "Error!"; break;
		}

		return name;		
	}
	
	/// <summary>
	/// Case labels need compile-time values, hence const. These are ball indices, not list
	/// positions: BuyableBalls[0] holds 2 and BuyableBalls[9] holds 13.
	/// </summary>
	public const int index3PumpkinBall = 2;
	public const int index6Ball = 5;
	public const int index7DiceBall = 6;
	public const int index8WatermelonBall = 7;
	public const int index9EyeBall = 8;
	public const int index10RedWhiteBall = 9;
	public const int index11StarredBall = 10;
	public const int index12BunnyShooterBall = 11;
	public const int index13FireworksBall = 12;
	public const int index14BallEight = 13;	 

	/// <summary>
	/// The private default and all ten public prices are 2500.
	/// </summary>
	const int _defaultBallPrice = 2500;
	public const int pumpkinBallPrice = 2500; 
	public const int ball6Price = 2500;
	public const int diceBallPrice = 2500; 
	public const int watermelonBallPrice = 2500;
	public const int eyeBallPrice = 2500;
	public const int pokeBallPrice = 2500;
	public const int starredBallPrice = 2500;
	public const int bunnyShooterBallPrice = 2500;
	public const int fireworksBallPrice = 2500;
	public const int ballEightPrice = 2500;
	 
}
