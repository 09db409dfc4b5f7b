/*
 * Creates the bumper pair for the active stage and runs the insta-bumper. InstaBumper spends one
 * stored use to play both bumper animations during a throw. Once the game reaches Scoring, Update
 * waits three seconds and returns the bumpers to their starting rotation. The use count lives in
 * PlayerPrefs and is mirrored on instaBumperNumber.
 */
using UnityEngine;

public class BumperManager : MonoBehaviour
{
	//aici e managerul de bumpere
	private Transform _bumperRight;
	private Transform _bumperLeft;
	
	private Animation _bumperRightAnimation;
	private Animation _bumperLeftAnimation;
	
	public Transform ball;
	
	private bool _activatedInstaBumper;
	
	public Transform instaBumperButton;
	public SpriteText instaBumperNumber;
	
	private float _timePassed;
	private bool _startCounter;

	private void Start()
	{	
		_startCounter = false;
		GameObject newBumper;
		// The first active stage index picks the prefab from Materials.Instance.bumpers. With no
		// active stage, the Bumper_Diner resource is loaded instead.
		if (ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.StagesActive).Count > 0)
			newBumper = (GameObject) Instantiate(Materials.Instance.bumpers[ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.StagesActive)[0]]);
		else
			newBumper = (GameObject) Instantiate(Resources.Load("Bumper_Diner"));
		_bumperRight = newBumper.transform.FindChild("Bumper_Right");
		_bumperLeft = newBumper.transform.FindChild("Bumper_Left");
		
		_bumperRightAnimation = _bumperRight.GetComponent<Animation>();
		_bumperLeftAnimation = _bumperLeft.GetComponent<Animation>();
		
		
		
		_bumperRightAnimation.wrapMode = WrapMode.Loop;
		_bumperLeftAnimation.wrapMode = WrapMode.Loop;
		
		// Without bumper mode both bumpers start flipped 180 degrees on x, and Update restores
		// exactly this rotation after an insta-bumper.
		if (Globals.bumperModeActivated == false)
		{
			_bumperRight.Rotate(new Vector3(180.0f,0f,0f));
			_bumperLeft.Rotate(new Vector3(180.0f,0f,0f));		
		}
		
		instaBumperNumber.Text = PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 0) == 0 ? string.Empty : "x" + PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 0);
		
	}
	
	private void Update()
	{
		//this is for the return of the bumpers after the throw
		if (Globals.bumperModeActivated == false)
		{
			if (GameManager.CurrentState.Equals(GameState.Scoring) && _activatedInstaBumper == true)
			{
				// Clearing the flag here starts the three-second timer once per activation.
				_startCounter = true;
				_activatedInstaBumper = false;
			}
			
			if (_startCounter == true)
			{
				_timePassed += Time.deltaTime;
				if (_timePassed >= 3.0f)
				{//this is a bug fix.
					Debug.Log(_bumperRight.eulerAngles.x);
					if (_bumperRight.rotation.x > 270.0f || _bumperRight.rotation.x != 90.0f)
					{  
						_bumperRightAnimation.Rewind();
						_bumperLeftAnimation.Rewind();
						_bumperRight.eulerAngles = new Vector3(180.0f, 0, 0);
						_bumperLeft.eulerAngles = new Vector3(180.0f, 0, 0); 
					}
					_startCounter = false;
					_timePassed = 0;
				}
			}
		}
		
	
	}
	
	public void InstaBumper()
	{
		int instaBumperNumberOfUses = PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 0);
		// Activation needs all of the following: a stored use, bumper mode off, the right bumper's
		// animation idle, a state other than Scoring or Waiting, and ball z below -1. A second
		// call in the same throw does nothing.
		if (!_bumperRightAnimation.isPlaying && instaBumperNumberOfUses > 0 && !Globals.bumperModeActivated && !GameManager.CurrentState.Equals(GameState.Scoring) && !GameManager.CurrentState.Equals(GameState.Waiting))	
		{
			if (ball.position.z < -1f && _activatedInstaBumper == false)
			
			{ 
					audio.Play();
					_activatedInstaBumper = true;
					_bumperRightAnimation.Play();
					_bumperLeftAnimation.Play();
					
					// Example: 3 uses become 2 and the label reads x2. At 0 the label clears and
					// the button's children are turned off.
					instaBumperNumberOfUses--;
					if (instaBumperNumberOfUses != 0) instaBumperNumber.Text = "x" + instaBumperNumberOfUses;
					else
					{
						instaBumperNumber.Text = string.Empty;
						Globals.Instance().ToggleChildren(false, instaBumperButton);
					}
					PlayerPrefs.SetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), instaBumperNumberOfUses);       
			}
		}
		// Save runs on every call, even when nothing changed.
		PlayerPrefs.Save (); 
	}
}
