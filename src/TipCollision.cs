/*
 * Judges whether a pin has fallen from three sticky signs: a tilt test run on each
 * hasAlreadyFallen call, entering a Floor-tagged trigger, and leaving a PinsHolder-tagged trigger.
 * Only Start clears them.
 */
using UnityEngine;

public class TipCollision : MonoBehaviour 
{
	private int id;
	private const int _totalChecks=3;
	private bool _HasAlreadyFallenFloorTag;
	private bool _HasAlreadyFallenAngleCheck;
	private bool _HasAlreadyFallenPlaneCheck;
	private int _checkCounter;
	
	public bool hasAlreadyFallen()
	{
		// Recounted from the flags on each call.
		_checkCounter=0;
		// The dot product is the cosine of the pin's tilt, so below 0.8 means tilted past about 37
		// degrees; the flag stays set even if the pin rights itself.
		if(Vector3.Dot(this.transform.up,Vector3.up)<0.8f)
		{
			_HasAlreadyFallenAngleCheck=true;
		}
		
		if(_HasAlreadyFallenAngleCheck)
		{
			_checkCounter++;
		}
		if(_HasAlreadyFallenFloorTag)
		{
			_checkCounter++;
		}
		if(_HasAlreadyFallenPlaneCheck)
		{
			_checkCounter++;
		}
		
		// One per set flag, so true needs two of the three signs.
		if(_checkCounter>1)
		{
			return true;
		}
		else 
		{
			return false;
		}
		
		
	}
	void Start()
	{
		_checkCounter=0;
		_HasAlreadyFallenFloorTag=false;
		_HasAlreadyFallenAngleCheck=false;
		_HasAlreadyFallenPlaneCheck=false;
		
	}
		
	void OnTriggerExit(Collider collision)
	{
		if(collision.gameObject.tag=="PinsHolder")
		{
			_HasAlreadyFallenPlaneCheck=true;
		}
	}
	void OnTriggerEnter(Collider collision)
	{
		
		if(collision.gameObject.tag=="Floor")
		{
			_HasAlreadyFallenFloorTag=true;
		}
	}
	
	public void setId(int id)
	{
		this.id = id;		
	}
	
	public int getId()
	{
		return this.id;
	}
}
