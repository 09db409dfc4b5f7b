using UnityEngine;
using System.Collections.Generic;

/*
 * Managing everything about the aiming and the throwing
 */
public class ThrowInput {

	//variables
	private bool _finished;
	private Vector3 _velocity;
	private Vector3 _effect;
	private float _timePassed;
	private float maxSpeed  = 12;
	private float minSpeed  = 3;
	public const float _minEffect  = 2;
	private const float _maxEffect  = 6;
	
	private List<Vector3> swipePoints;
	
	public float inputScaleZ;
	
	private const float timeMultiplier  = 1;
	
	public static bool AppliedEffect { get; private set; }
	
	public GameObject trail;
	private TimedTrailRenderer trailScript;
	
	private GameObject HUDCamera;

	
	//Constructor
	public ThrowInput ()
	{
		_timePassed = 0;	
		//Initialize the array of swipe points
		swipePoints = new List<Vector3>();
		swipePoints.Clear ();		
		//initialize trail object and the "trailScript" script from the "trail" object
		HUDCamera = GameObject.Find("HUDCamera");
		trail = GameObject.Find("HudTrail");
		trailScript = trail.GetComponent<TimedTrailRenderer>();
		trail.gameObject.layer = 9;
		//initialize variables
		_velocity = Vector3.zero;
		AppliedEffect = false;
	}
	
	/*
	 * Returns true if the swipe has finished
	 */
	public bool HasFinished ()
	{
		return _finished;
	}
	
	/*
	 * Returns the velocity of the throw
	 */
	public Vector3 Velocity ()
	{
		return _velocity;
	}
	
	/*
	 * Returns the effect of the throw
	 */
	public Vector3 Effect ()
	{
		if (_effect.x < _minEffect)
		{
			return new Vector3(_minEffect, _effect.y, _effect.z);
		}
		
		if (_effect.x > _maxEffect)
		{
			return new Vector3(_maxEffect, _effect.y, _effect.z);
		}
		
		return _effect;
	}
	
	/*
	 * Updates the input during the swipe
	 */
	public void Update ()
	{
		//fix for the third touch can read the mouse input
		if (Globals.Instance().HasMultipleTouches())
		{
			Reset();
			return;
		}
		
		if (!_finished)
		{
			UpdateSwipe ();
		}
		// Runs every frame, but ProcessSwipe returns early once _finished is set, which freezes
		// velocity and effect at release.
		ProcessSwipe ();
		
		if (Input.GetMouseButtonUp(0))
		{
			// A release after fewer than two points cannot give a direction, so the input is reset
			// instead of finished.
			if (swipePoints.Count >= 2)
				_finished = true;
			else Reset();
		}
	}
	
	/*
	 * Updates the swipe points
	 */
	void UpdateSwipe ()
	{
		_timePassed+=Time.deltaTime;
		trail.transform.position = HUDCamera.camera.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, HUDCamera.camera.near + 0.1f) );
		
		trailScript.currentSwipeIndex = swipePoints.Count;
		// The trail gets the same two-thirds index that the spin calculation uses, so the drawn
		// effect section matches the measured one.
		trailScript.firstEffectIndex = 2*swipePoints.Count/3;
		trailScript.effectForce = Mathf.Abs(_effect.z);
	
		Vector3 pos = InputHandler.ScaledInputPosition();
		//Adding normalized time
		pos.z = timeMultiplier*_timePassed;
	    swipePoints.Add(pos); 
		trail.gameObject.layer = 9;
		trail.transform.position = HUDCamera.camera.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, HUDCamera.camera.near) );
	}
	
	/// <summary>
	/// Duplicates the spin step of ProcessSwipe so it can be run on demand, including after the
	/// swipe has finished.
	/// </summary>
	public void ApplyingEffect(){
		int swipeIndex =  swipePoints.Count/3;
		bool hasEffect = true;
		if (swipeIndex == 0)
		{
			swipeIndex = 1;
			hasEffect = false;
		}
		
	    //aplicarea de efect
		if (hasEffect == true)
	    {
	      int effectStartIndex = 2*swipePoints.Count/3;

	      float deltaTime = 1000.0f*(swipePoints[swipePoints.Count - 1].z - swipePoints[effectStartIndex].z);
	      float deltaVelocityX = deltaTime * (swipePoints[swipePoints.Count - 1].x - swipePoints[effectStartIndex].x);
	      float deltaVelocityY = deltaTime * (swipePoints[swipePoints.Count - 1].y - swipePoints[effectStartIndex].y);


	      _effect = new Vector3(deltaVelocityY/8, 0f, -deltaVelocityX);

	      AppliedEffect = true;
	    }
	    else
	    {
	      AppliedEffect = false;
	      _effect.x = _velocity.z/8;
	    }
	}
	
	
	
	/*
	 * Processes the swipe points
	 */
	void ProcessSwipe ()
	{
		if (swipePoints.Count < 2 || _finished)
			return;
	
	    //Calculul  vitezei
		int swipeIndex =  swipePoints.Count/3;
		bool hasEffect = true;
		if (swipeIndex == 0)
		{
			swipeIndex = 1;
			hasEffect = false;
		}
		
		// Sideways movement is divided by ten times the forward scale, so a swipe of equal length
		// turns the ball far less than it speeds it forward.
		float inputScaleX = 10.0f* inputScaleZ;
		
		// Velocity is measured over the first third of the swipe only, as displacement divided by
		// the time stamp stored in z. Point 0 is the time origin, so with 9 points, index 3 is
		// used; dx 0.5 over z 0.15 with inputScaleZ 1 gives x = 0.5/(10*0.15) ≈ 0.33.
		float velocityX = (swipePoints[swipeIndex].x - swipePoints[0].x) / (inputScaleX * swipePoints[swipeIndex].z);
		float velocityZ = (swipePoints[swipeIndex].y - swipePoints[0].y) / (inputScaleZ * swipePoints[swipeIndex].z);
		
		 
		//If the throw is to fast, decrease his velocity preserving his direction
	    _velocity = new Vector3(velocityX, 0f, velocityZ);
	    // Speed is clamped into [minSpeed, maxSpeed] keeping direction; a zero vector stays zero
	    // because its normalized form is zero.
	    if (_velocity.sqrMagnitude > maxSpeed * maxSpeed)
	    {
	      _velocity = _velocity.normalized * maxSpeed;
	    }

	    if (_velocity.sqrMagnitude < minSpeed * minSpeed)
	    {
	      _velocity = _velocity.normalized * minSpeed;
	    }
	    
	    
	    //aplicarea de efect
		if (hasEffect == true)
	    {
	      // Spin is read from the last third of the swipe; with 9 points the segment runs from
	      // index 6 to 8.
	      int effectStartIndex = 2*swipePoints.Count/3;


	      // The segment's duration, in milliseconds.
	      float deltaTime = 1000.0f*(swipePoints[swipePoints.Count - 1].z - swipePoints[effectStartIndex].z);
	      float deltaVelocityX = deltaTime * (swipePoints[swipePoints.Count - 1].x - swipePoints[effectStartIndex].x);
	      float deltaVelocityY = deltaTime * (swipePoints[swipePoints.Count - 1].y - swipePoints[effectStartIndex].y);


	      // Vertical change feeds effect x, which Effect() later clamps to [_minEffect,
	      // _maxEffect]; horizontal change becomes sideways spin on z with its sign flipped.
	      _effect = new Vector3(deltaVelocityY/8, 0f, -deltaVelocityX);

	      AppliedEffect = true;
	    }
	    else
	    {
	      // With fewer than three points there is no spin segment, so effect x falls back to an
	      // eighth of the forward speed.
	      _effect.x = _velocity.z/8;
	      AppliedEffect = false;
	    }
	}
	
	/*
	 * Reset the input - usually called between frames
	 */
	public void Reset ()
	{		
		_finished = false;
		swipePoints.Clear();
		_timePassed = 0;
		
		
		
		_velocity = Vector3.zero;
		_effect = Vector3.zero;
	}		
}
