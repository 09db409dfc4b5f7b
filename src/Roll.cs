/// <summary>
/// One roll's result: how many pins fell, and the per-pin fallen flags it was given.
/// </summary>
public class Roll
{
	private int _fallenPins = -1;
	private bool[] _fallenPinsArray;
	
	public Roll (int pins, bool[] fallenPins)
	{
		_fallenPins = pins;
		_fallenPinsArray = fallenPins;
	}

	public int FallenPins { get { return _fallenPins; } }
	public bool[] FallenPinsArray { get { return _fallenPinsArray; } }
}
