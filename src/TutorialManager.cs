/*
 * Runs a two-part tutorial as a state machine. NextState moves CurrentState through a fixed
 * sequence, and ManageState, given the step a caller is handling, shows that step's text and
 * animation. The first part covers a plain throw and the second, flagged by SecondPartTutorial, a
 * hook throw. The HookThrowInfo and Finished steps wait until more than three seconds of frame
 * time have built up before moving on. Finishing or skipping turns the tutorial off globally and
 * resets the game over screen.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
	public const float minAngularVelocityToHook = 1.5f;
	/// <summary>
	/// Seconds of accumulated Time.deltaTime that the timed steps in ManageState wait before
	/// advancing.
	/// </summary>
	private const float minTime = 3f;

	public const string touchAnwyhereOnTheScreen = "Touch anywhere on the screen";
	public const string dragDown = "Drag down";
	public const string dragUp = "Drag up to throw";
	public const string great = "";
	public const string hookThrowInfo = "Now let`s try a hook throw:";
	public const string dragUpHookThrow = "Drag up in a curve to throw a hook ball";
	public const string awesome = "";
	public const string thatsIt = "That`s it! Now get bowling!";

	public enum TutorialState
	{
		Uninitialized,
		TouchAnywhere, 
		DragDown,
		DragUp,
		Great,
		HookThrowInfo,
		TouchAnywhere2, 
		DragDown2,
		DragUpHookThrow,
		Awesome,
		Finished
	}

	public TutorialState CurrentState { get; private set; }
	/// <summary>
	/// Holds the state before the last NextState call, or the reset target itself after a reset.
	/// </summary>
	public TutorialState PreviousState { get; private set; }

	public bool SecondPartTutorial { get; private set; }

	/// <summary>
	/// Timer shared by the HookThrowInfo and Finished steps; reset to 0 whenever one of them
	/// completes.
	/// </summary>
	private float _totalTime;

	public Transform informationText;
	
	public Transform touchAnywhereOnTheScreenAnimation;
	public Transform dragDownAnimation;
	public Transform dragUpAnimation;
	public Transform greatAnimation;
	public Transform dragUpHookThrowAnimation;
	public Transform awesomeAnimation;

    public GameOverScreen gameOverScreenPrefab;

	public bool FinishedTutorial;
	public bool ActivatedTimer;

	/// <summary>
	/// Guards StartAnimation so an animation set starts only once until StopAllAnimations clears
	/// it.
	/// </summary>
	private bool _startedAnimation;

	public int SecondPartCounter;

	public TutorialManager()
	{
	}
	
	void Start()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Shows the first prompt only when the full tutorial is enabled; otherwise the text and first
	/// animation are hidden. CurrentState is set to Uninitialized afterwards, so the first
	/// NextState(false) lands on TouchAnywhere.
	/// </summary>
	public void StartingParameters()
	{
		_startedAnimation = false;

		FinishedTutorial = false;
		ActivatedTimer = false;

		SecondPartCounter = 0;

		_totalTime = 0;

		if(Globals.ShouldShowFullTutorial)
		{		
			ChangeInfoText(touchAnwyhereOnTheScreen);
			StartAnimation(touchAnywhereOnTheScreenAnimation);
		}
		else
		{
			Globals.Instance().ToggleChildren(false, informationText);
			Globals.Instance().ToggleChildren(false, touchAnywhereOnTheScreenAnimation);
		}
		CurrentState = TutorialState.Uninitialized;
		SecondPartTutorial = false;		

		Globals.Instance().ToggleChildren(false, dragDownAnimation);
		Globals.Instance().ToggleChildren(false, dragUpAnimation);
		Globals.Instance().ToggleChildren(false, dragUpHookThrowAnimation);
		Globals.Instance().ToggleChildren(false, greatAnimation);
		Globals.Instance().ToggleChildren(false, awesomeAnimation);
	}

    public void TurnEverythingOff()
    {
        Globals.Instance().ToggleChildren(false, informationText);
        Globals.Instance().ToggleChildren(false, touchAnywhereOnTheScreenAnimation);
        Globals.Instance().ToggleChildren(false, dragDownAnimation);
        Globals.Instance().ToggleChildren(false, dragUpAnimation);
        Globals.Instance().ToggleChildren(false, dragUpHookThrowAnimation);
        Globals.Instance().ToggleChildren(false, greatAnimation);
        Globals.Instance().ToggleChildren(false, awesomeAnimation);
    }

	/// <summary>
	/// Shows the text object so its text can be set, then hides it again when the new text is
	/// empty.
	/// </summary>
	public void ChangeInfoText(string pNewText)
	{
		Globals.Instance().ToggleChildren(true, informationText);
		informationText.GetComponent<SpriteText>().Text = pNewText;

		if(pNewText.Equals(string.Empty) || pNewText.Equals(string.Empty))
		{
			Globals.Instance().ToggleChildren(false, informationText);
		}
		else
		{
			Globals.Instance().ToggleChildren(true, informationText);
		}
	}

	/// <summary>
	/// Stops every animation first so the next step can start its own. A reset returns to the start
	/// of the current part (TouchAnywhere or TouchAnywhere2). Otherwise the state advances one step
	/// in enum order, with HookThrowInfo switching to the second part and Finished wrapping to
	/// TouchAnywhere with the second part cleared.
	/// </summary>
	public void NextState(bool pShouldReset)
	{
		StopAllAnimations();

		if(pShouldReset)
		{
			if(SecondPartTutorial)
			{
				StopAnimation(touchAnywhereOnTheScreenAnimation);
				CurrentState = TutorialState.TouchAnywhere2;
				PreviousState = CurrentState;
			}
			else
			{
				StopAnimation(touchAnywhereOnTheScreenAnimation);
				CurrentState = TutorialState.TouchAnywhere;
				PreviousState = CurrentState;
			}


		}
		else
		{
			PreviousState = CurrentState;
			switch(CurrentState)
			{
				case TutorialState.Uninitialized:
					CurrentState = TutorialState.TouchAnywhere;
					break;
				case TutorialState.TouchAnywhere:
					CurrentState = TutorialState.DragDown;
					break;
				case TutorialState.DragDown:
					CurrentState = TutorialState.DragUp;
					break;
				case TutorialState.DragUp:
					CurrentState = TutorialState.Great;
					break;
				case TutorialState.Great:
					CurrentState = TutorialState.HookThrowInfo;
					break;
				case TutorialState.HookThrowInfo:
					Debug.Log("HookThrowInfo");
					SecondPartTutorial = true;
					CurrentState = TutorialState.TouchAnywhere2;
					break;
				case TutorialState.TouchAnywhere2:
					Debug.Log("DragDown2");
					CurrentState = TutorialState.DragDown2;
					break;
				case TutorialState.DragDown2:
					Debug.Log("DragUpHookThrow");
					CurrentState = TutorialState.DragUpHookThrow;
					break;
				case TutorialState.DragUpHookThrow:
					Debug.Log("Awesome");
					CurrentState = TutorialState.Awesome;
					break;
				case TutorialState.Awesome:
					Debug.Log("Finished");
					CurrentState = TutorialState.Finished;
					break;
				case TutorialState.Finished:
				default:
					SecondPartTutorial = false;
					CurrentState = TutorialState.TouchAnywhere;
					break;
			}
		}
	}

	/// <summary>
	/// Activates each direct child and plays its Animation, looping every child except the one
	/// named tut_great, which plays once; a null parent still marks the animation as started.
	/// </summary>
	private void StartAnimation(Transform pAnimationParent)
	{
		if(!_startedAnimation)
		{
			if(pAnimationParent != null)
			{
				foreach(Transform t in pAnimationParent)
				{
					Globals.Instance().ToggleChildren(true, t);
					Animation a = t.GetComponent<Animation>();

					if(a != null)
					{
						if (!t.name.Equals("tut_great"))
						{
							a.wrapMode = WrapMode.Loop;
						}
						else
						{
							a.wrapMode = WrapMode.Once;
						}
						a.Play();
						Debug.Log("Playing animation! = ");
					}
				}
			}

			_startedAnimation = true;
		}
	}

	public void StopAllAnimations()
	{
		StopAnimation(touchAnywhereOnTheScreenAnimation);
		StopAnimation(dragDownAnimation);
		StopAnimation(dragUpAnimation);
		StopAnimation(greatAnimation);
		StopAnimation(dragUpHookThrowAnimation);
		StopAnimation(awesomeAnimation);

		_startedAnimation = false;
	}

	private void StopAnimation(Transform pAnimationParent)
	{		
		foreach(Transform t in pAnimationParent)
		{			
			Globals.Instance().ToggleChildren(false, t);
			Animation a = t.GetComponent<Animation>();

			if(a != null)
			{				
				a.Stop();
			}
		}
	}

	/// <summary>
	/// Acts only while the full tutorial is enabled. Finished shows pText until more than 3 s have
	/// built up, then turns the tutorial off and resets the game over screen. HookThrowInfo waits
	/// the same time, advances and handles TouchAnywhere2 at once. Any other step responds only
	/// when pState matches CurrentState.
	/// </summary>
	public void ManageState(TutorialState pState, string pText, Transform pAnimation)
	{
        
		if(Globals.ShouldShowFullTutorial)
		{
			if(CurrentState.Equals(TutorialState.Finished) || FinishedTutorial)
			{
				if(!FinishedTutorial)
				{
					FinishedTutorial = true;
				}
				
				_totalTime += Time.deltaTime;
				ChangeInfoText(pText);

				if(_totalTime > minTime)
				{
					_totalTime = 0;
					FinishedTutorial = false;
					Globals.ShouldShowFullTutorial = false;
					
					Globals.Instance().ToggleChildren(false, informationText);
					
                    gameOverScreenPrefab.Reset();
				}
			}
			else if(CurrentState.Equals(TutorialState.HookThrowInfo))
			{
				ActivatedTimer = true;

				ChangeInfoText(pText);
				_totalTime += Time.deltaTime;

				if(_totalTime > minTime)
				{		
					ActivatedTimer = false;		
					_totalTime = 0;
					NextState(false);
					// Called with the state NextState just set, so the second-part prompt and
					// animation appear during this same call.
					ManageState(TutorialState.TouchAnywhere2, touchAnwyhereOnTheScreen, touchAnywhereOnTheScreenAnimation);
				}
			}
			else if(CurrentState.Equals(pState))
			{
				Debug.Log("Drag Down? pText = " + pText);
				ChangeInfoText(pText);
				StartAnimation(pAnimation);
				Debug.Log("Drag Down? pState = " + pState.ToString());
			}
		}
	}

	/// <summary>
	/// Ends the tutorial at once, with the same end result as the Finished path but without its
	/// wait.
	/// </summary>
	public void SkipTutorial()
	{
		Globals.ShouldShowFullTutorial = false;

        gameOverScreenPrefab.Reset();

		Globals.Instance().ToggleChildren(false, informationText);
	}
}
