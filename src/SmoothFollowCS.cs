/*
 * Keeps this camera behind a target that rolls toward increasing z, blending height, distance and
 * the main camera's field of view in two phases. The first phase runs from the target's start z to
 * interpolationStart, using values captured in Start. The second runs from interpolationStart to
 * interpolationEnd, using values captured on the first frame it is entered. Outside Rolling the
 * values return to their starting ones, except in Scoring and Waiting, where they are held.
 */
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour {
	
	// The target we are following	
	public Transform target;
	public float fovOffset1 = 30f;
	public float cameraDistanceOffset1 = 0.4f;
	public float cameraHeightOffset1 = -0.3f;
	
	public float interpolationStart = -13f;
	public float interpolationEnd = 1f;
	
	public float fovOffset2 = -20f;
	public float cameraDistanceOffset2 = 0f;
	public float cameraHeightOffset2 = 0f;
	
	private float initialFOV1;
	private float finalFOV1;
	private float initialCameraDistance1;
	private float finalCameraDistance1;
	private float initialCameraHeight1;
	private float finalCameraHeight1;
		
	private float fieldOfView;
	
	private float initialFOV2;
	private float finalFOV2;
	private float initialCameraDistance2;
	private float finalCameraDistance2;
	private float initialCameraHeight2;
	private float finalCameraHeight2;
	
	public float xPositionMultiplier = 0.3f;
	public float yPositionMultiplier = 0.3f;
	
	private Vector3 _initialBallPosition;
	private Vector3 _originalCameraPosition;
	
	private Transform objectTransform;
	
	private float distance  = 3.0f;
	private float height  = 4.0f;
	
	private float _totalTime;
	
	private bool _enteredCondition;
	
	private float _previousX;
	private float _previousY;
	
	private bool _resetedPosition;
	
	void Start(){
		objectTransform = transform;
		camera.Render();
		
		
		// Both offsets are target minus camera, so the camera sits at target.y - height and
		// target.z - distance. With the default offsets, the first phase ends 0.4 closer, 0.3
		// lower and with a field of view 30 wider.
		initialCameraDistance1 = target.position.z - objectTransform.position.z;
		initialCameraHeight1 = target.position.y - objectTransform.position.y;
		initialFOV1 = Camera.main.fieldOfView;
		
		
		finalCameraDistance1 = initialCameraDistance1 - cameraDistanceOffset1;
		finalCameraHeight1 = initialCameraHeight1 - cameraHeightOffset1;
		finalFOV1 = initialFOV1 + fovOffset1;
		
		distance = initialCameraDistance1;
		height = initialCameraHeight1;
		fieldOfView = initialFOV1;
		
		_initialBallPosition = target.position;
		_originalCameraPosition = objectTransform.position;
		_totalTime = 0;
		
		_enteredCondition = false;
		
		_previousX = target.position.x;
		_previousY = target.position.y;
		
		
		_resetedPosition = false;
		
		
	}
	
	void Update(){
		if(target == null)
			return;
		
		_totalTime += Time.deltaTime;
	
		if (GameManager.CurrentState.Equals(GameState.Rolling)){
			if (target.position.z < interpolationStart){
				_enteredCondition = false;
				
				// t runs from 0 at the start position to 1 at interpolationStart. For a start z of
				// -20 and the default -13, a target at z -16.5 gives t = 3.5 / 7 = 0.5, halfway
				// between the initial and final values.
				float t = (target.position.z - _initialBallPosition.z)/(interpolationStart - _initialBallPosition.z);
				height = initialCameraHeight1 + t * (finalCameraHeight1 - initialCameraHeight1);
				distance = initialCameraDistance1 + t * (finalCameraDistance1 - initialCameraDistance1);				
				fieldOfView = initialFOV1 + t * (finalFOV1 - initialFOV1);
				Camera.main.fieldOfView = fieldOfView;
			}
			else{
				// Reset on every first-phase frame, so each fresh entry into the second phase
				// recaptures its starting values from where the camera is then.
				if (!_enteredCondition){
					_enteredCondition = true;
					initialCameraDistance2 = target.position.z - objectTransform.position.z;
					initialCameraHeight2 = target.position.y - objectTransform.position.y;
					initialFOV2 = Camera.main.fieldOfView;
		
		
					finalCameraDistance2 = initialCameraDistance2 - cameraDistanceOffset2;
					finalCameraHeight2 = initialCameraHeight2 - cameraHeightOffset2;
					finalFOV2 = initialFOV2 + fovOffset2;
					
				}
			
				if (target.position.z < interpolationEnd){
					// With the defaults, t = (z + 13) / 14, so z = -6 gives 0.5; past
					// interpolationEnd the last values are kept.
					float t = (target.position.z - interpolationStart)/(interpolationEnd - interpolationStart);
					height = initialCameraHeight2 + t * (finalCameraHeight2 - initialCameraHeight2);
					distance = initialCameraDistance2 + t * (finalCameraDistance2 - initialCameraDistance2);				
					fieldOfView = initialFOV2 + t * (finalFOV2 - initialFOV2);
					Camera.main.fieldOfView = fieldOfView;
				}
				
			}
		}
		else if (!GameManager.CurrentState.Equals(GameState.Scoring) && !GameManager.CurrentState.Equals(GameState.Waiting)){
			height = initialCameraHeight1;
			distance = initialCameraDistance1;
			fieldOfView = initialFOV1;
			Camera.main.fieldOfView = initialFOV1;
		}
		
		if (target.position.z < interpolationEnd){
			
			
			if (GameManager.CurrentState.Equals(GameState.Positioning)){
				// The target and camera snap back to their start y and z once per Positioning
				// spell; leaving Positioning clears the flag.
				if(!_resetedPosition){
					_resetedPosition = true;
					target.position = new Vector3(target.position.x, _initialBallPosition.y, _initialBallPosition.z);
					objectTransform.position = new Vector3(objectTransform.position.x, _originalCameraPosition.y, _originalCameraPosition.z);
				}
				
			}else{
				_resetedPosition = false;
				objectTransform.position = new Vector3(objectTransform.position.x, target.position.y - height, target.position.z - distance);
			}
			
			
			// Moves the camera by the multiplier times the target's x and y change since the last
			// frame; with 0.3, a sideways move of 1 shifts the camera 0.3.
			objectTransform.position += new Vector3(-xPositionMultiplier*(_previousX - target.position.x), -yPositionMultiplier*(_previousY - target.position.y), 0);
			_previousX = target.position.x;
			_previousY = target.position.y;
		}
		if (objectTransform.position.y > 1.5f && GameManager.CurrentState.Equals(GameState.Positioning)){
			objectTransform.position = new Vector3(objectTransform.position.x, target.position.y - height, target.position.z - distance);
		}
	}
	
}
