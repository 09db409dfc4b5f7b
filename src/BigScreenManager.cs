/*
 * Drives the big screen. Each Update either plays a looping sprite-sheet animation whose row comes
 * from animationNumber, or shows a number tile while fallenPinsNumber is above zero.
 * UpdateBigScreen classifies each frame result and picks the row or count through the ChangeTo
 * methods. Timers on _timeCounter later return to the idle row and re-enable the pin renderers
 * under Screen_Pins and Screen_PinsOFF, which stay hidden while a result is up.
 */
using UnityEngine;

public class BigScreenManager : MonoBehaviour
{
  private int animationNumber = 2;
  /// <summary>
  /// These fields are row indices into the sprite sheet, not textures. ChangePanel stores one in
  /// animationNumber, and SetSpriteAnimation shifts the texture offset down by that many rows.
  /// </summary>
  public int strikeTexture;
  public int spareTexture;
  public int splitTexture;
  public int gutterTexture;
  public int numbersTexture;
  public int tripleStrikeTexture;
  public int gameEndTexture;
  public int idleTexture;
  
  public int colCount;
  public int rowCount;
  
  public int fps;
  
  public int colCount2;
  public int rowCount2;
  private int rowNumber;
  private int colNumber;
  private int totalCells = 8;
  private Vector2 offset;
  
  private float _timeCounter;
  

  private GameObject _screenPins;
  private GameObject _screenPinsOff;
  
  public float maxPinsAnimationTimeInPositionMode = 8;
  public float maxPinsNumbersTimeOnScreen = 6f;
  
  public bool enteredPositionState;
  public bool startedScreenPinsTimer;
  public int fallenPinsNumber;
  public bool alreadyRemovedPins;
  
  private bool[] _fallenPins;
  
  private bool _isSplit;
  
	public BigScreenManager()
	{
		// Any value up to 0 keeps Update on the animation path. Only a positive count shows a
		// number tile.
		fallenPinsNumber = -1;
		_timeCounter = 0;
		enteredPositionState = false;
		alreadyRemovedPins = false;
		startedScreenPinsTimer = false;
		_isSplit = false;
	}
	
  public void ChangeToStrike()
  {
    // Clearing the count makes the next Update draw this animation instead of a pending number.
    // ChangeToIdle leaves the count alone, so a shown number stays until its own timer ends.
    fallenPinsNumber = -1;
  	ChangePanel (strikeTexture);
  }
  
  public void ChangeToSpare()
  {
    fallenPinsNumber = -1;
  	ChangePanel (spareTexture);
  }
  
  public void ChangeToSplit()
  {
    fallenPinsNumber = -1;
  	ChangePanel (splitTexture);
  }
  
  public void ChangeToGutter()
  {
    AchievementsManager.Instance.UnlockGutterAchievement();
    fallenPinsNumber = -1;
  	ChangePanel (gutterTexture);
  }
  
  public void ChangeToTripleStrike()
  {
    fallenPinsNumber = -1;
    ChangePanel (tripleStrikeTexture);
  }
  
  public void ChangeToGameEnd()
  {
    fallenPinsNumber = -1;
    ChangePanel (gameEndTexture);
  }
  
  public void ChangeToIdle()
  {
  	ChangePanel (idleTexture);
  }
  
  private void ChangePanel(int textureIndex)
  {
  	animationNumber = textureIndex;
  }
  
  public int GetCurrentState (){
	return animationNumber;
  }

  private void Start()
  {
    
    // Both objects must exist in the scene, because the renderer loops in this class use these
    // references without null checks.
    _screenPins = GameObject.Find("Screen_Pins");
    _screenPinsOff = GameObject.Find("Screen_PinsOFF");
  }
  
  private void Update()
  {	
  	if(fallenPinsNumber <= 0)SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps, animationNumber);
  	else ShowFallenPinsNumber();
  }
  
  private void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps, float animationNumber)
  { 
	// During a gutter ball, the last frame or a split, the result row stays up for
	// maxPinsAnimationTimeInPositionMode seconds with the pins hidden. After that the pins return
	// and the screen goes idle.
	if(GameManager.ballOnGutter || Globals.Instance().thePlayerGroup.IsLastFrame() || _isSplit)
	{
		_timeCounter += Time.deltaTime;
		if(_timeCounter > maxPinsAnimationTimeInPositionMode)
		{
			_isSplit = false;
			_timeCounter = 0; 	
	        if (animationNumber != idleTexture)
			{
				foreach (Transform t in _screenPins.transform)
				{
					t.renderer.enabled = true;
				}
				foreach (Transform t in _screenPinsOff.transform)
				{
					t.renderer.enabled = true;
				}	
			}
			ChangeToIdle ();
		}
		else
		{
			if (animationNumber != idleTexture)
			{
				foreach (Transform t in _screenPins.transform)
				{
					t.renderer.enabled = false;
				}
				foreach (Transform t in _screenPinsOff.transform)
				{
					t.renderer.enabled = false;
				}
			}
		}
	}
	else
	{
		if(enteredPositionState)
		{
            ChangeToIdle();
		}
	}
	
	// Example: fps 10 at Time.time 1.35 gives 13, and 13 % 8 = 5. With colCount 4 that is u = 1, v
	// = 1.
	int index = (int)(Time.time * fps);

    index = index % totalCells;

    Vector2 size = new Vector2(1.0f/colCount, 1.0f/rowCount);

    int u = index % colCount;
    int v = index / colCount;

    // animationNumber is a float here, so it shifts the offset down by whole rows. With rowCount
    // 8, row 2, colCount 4, u = v = 1 and colNumber and rowNumber at 0, the offset is (0.25,
    // 0.625).
    Vector2 offset = new Vector2((u + colNumber) * size.x, 1.0f - animationNumber/rowCount - (v + rowNumber) * size.y);
    renderer.material.SetTextureOffset("_MainTex", offset);
    renderer.material.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));
  }
  
  public void UpdateBigScreen(Frame currentFrame, bool[] fallenPins, int rollFallenPins)
  {
    bool isPlainRoll= false;
  	_fallenPins = fallenPins;
  	if(GameObject.Find("Screen_Pins") != null)GameObject.Find("Screen_Pins").GetComponent<PinsOnScreenManager>().RefreshPins(_fallenPins);
    GameManager gameManager = (GameObject.Find("Game Manager")).GetComponent<GameManager>();
    if (currentFrame.IsStrike())
    {
      gameManager.IncreaseStrikeCounter();
      if (Globals.Instance().thePlayerGroup.currentPlayer.score.isTurkey(currentFrame))
      {
      AchievementsManager.Instance.UnlockTurkeyAchievement();
      ChangeToTripleStrike();
      }
      else ChangeToStrike();
    }
    else
    {
      gameManager.ResetStrikeCounter();
      if (currentFrame.IsSpare()) ChangeToSpare();
      else if (currentFrame.IsSplit())
      {
      	// This routes SetSpriteAnimation into its timed branch, and that timer clears it.
      	_isSplit = true;
      	AchievementsManager.SplitFrame = true;
      	ChangeToSplit();
      }
      else
      {
        isPlainRoll = true;
        // When the frame's first roll counts no pins, this roll's own count is shown. Otherwise
        // the frame total is shown, and totals of 1 or at least GameManager.MaxPins fall back to
        // -1.
        if (currentFrame.FirstRollFallenPins() <= 0)
        {
          if (rollFallenPins == 1) ///ASTA E O MULTA EXCEPtIE!!!!!
          {
            fallenPinsNumber = -1;
          }
          else fallenPinsNumber = rollFallenPins;
        }
        else if (currentFrame.TotalFallenPins() >= GameManager.MaxPins) fallenPinsNumber = -1;
        else if (currentFrame.TotalFallenPins() == 1) fallenPinsNumber = -1;
        else fallenPinsNumber = currentFrame.TotalFallenPins();
      }
    }
    
    // Strikes, spares and splits hide the screen pins now. Plain rolls leave that to
    // ShowFallenPinsNumber.
    if (!isPlainRoll) RemoveScreenPins();
  }
  
  private void ShowFallenPinsNumber()
  {
    _timeCounter += Time.deltaTime;
  	Vector2 size = new Vector2(1.0f/colCount, 1.0f/rowCount);
  	
  	// Number tiles start at 2. So 7 pins with colCount 4 gives index 5, which is column 1 on the
  	// second row below numbersTexture.
  	float u = (fallenPinsNumber - 2) % colCount;
    int v = (fallenPinsNumber - 2) / colCount;

    Vector2 offset = new Vector2(u * size.x, 1.0f - (v +numbersTexture) * size.y);
    renderer.material.SetTextureOffset("_MainTex", offset);
    renderer.material.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));
    // Clearing the count sends the next Update back to the animation, and the pins are refreshed
    // from the last fallen-pin array.
    if(_timeCounter > maxPinsNumbersTimeOnScreen)
    {
    	_timeCounter = 0; 	
    	fallenPinsNumber = -1;
    	foreach (Transform t in _screenPins.transform)
		{
			t.renderer.enabled = true;
		}
		foreach (Transform t in _screenPinsOff.transform)
		{
			t.renderer.enabled = true;
		}
		if(GameObject.Find("Screen_Pins") != null)GameObject.Find("Screen_Pins").GetComponent<PinsOnScreenManager>().RefreshPins(_fallenPins);
    }
    else
    {
    	foreach (Transform t in _screenPins.transform)
		{
			t.renderer.enabled = false;
		}
		foreach (Transform t in _screenPinsOff.transform)
		{
			t.renderer.enabled = false;
		}
    }
  }
  
  public void RemoveScreenPins ()
  {
    if (animationNumber != idleTexture)
	{
		foreach (Transform t in _screenPins.transform)
		{
			t.renderer.enabled = false;
		}
		foreach (Transform t in _screenPinsOff.transform)
		{
			t.renderer.enabled = false;
		}
	}
  }
}
