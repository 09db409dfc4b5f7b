/*
 * Keeps a rack of pin objects as children of this object and respawns them between rolls. Start
 * records each child's starting pose, and its position in that list becomes the pin id used by
 * TipCollision and fallenPins. ResetPins picks a material, either golden or a random owned one,
 * and rebuilds the full rack. RemoveFallenPins marks and counts fallen pins, then rebuilds only
 * the standing ones at their starting poses. The remaining methods report pin motion and pause or
 * resume pin audio.
 */
using UnityEngine;
using System.Collections.Generic;

public class PinsManager : MonoBehaviour {
	const float PIN_DISTANCE = .174f;
	const float PIN_DEPTH = .6f;
	const float INITIAL_Z_OFFSET = .4f;
	const float PIN_HEIGHT = 1.2f;
	public const int pinMaterialsArraySize = 12;
	public Object pinResource;
	List<Vector3> mInitialPositions;
	List<Quaternion> mInitialRotations;
	public float CenterOfMassHeight = .14f;
	/// <summary>
	/// Indexed by pin id; a slot is set true once that pin has fallen and stays true until
	/// ResetPins clears it.
	/// </summary>
	public bool[] fallenPins;
	int numOfPins;
	List<bool> _pinsPlayingSound;
	float _maxMagnitudeAllowed = .2f;
	float _crazyPinSpeed = 1f;
	int _pinMaterialIndex;
	bool _pinsStartedMoving;
	
	// Use this for initialization
	void Start () {
		_pinsStartedMoving = false;
		mInitialPositions = new List<Vector3>();
		mInitialRotations = new List<Quaternion>();
		// The pin count comes from the children placed in the scene, so the full rack must be
		// present at Start.
		numOfPins = transform.childCount;
		fallenPins = new bool[numOfPins];
		_pinsPlayingSound = new List<bool>();
		for (int i = 0; i < GameManager.MaxPins; i++) {
			_pinsPlayingSound.Add(false);
		}
		foreach(Transform child in transform) 
		{
			mInitialPositions.Add(child.position);
			mInitialRotations.Add(child.rotation);
		}
	}
	
	public void ResetPins () {

		// A Random.value above goldenPinSpawnFrequency picks an ordinary material, so a frequency
		// of 0.1 gives a golden rack about one time in ten.
		if (Random.value > Globals.goldenPinSpawnFrequency) {
			_pinMaterialIndex = Random.Range(0, Materials.Instance.pinMaterials.Length);

			Debug.Log(PlayerPrefs.GetString(PlayerPrefsKeys.PinsActivated.ToString()));

			int i = 0;
			List<int> goodsIndexOwnedList = ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.PinsActivated);
			// Rerolls from the owned list while the pick is not owned or equals the golden index,
			// for up to 100 tries; after that the first owned index is used, or 0 if none is
			// owned.
			while ((!ProductsManager.Instance.HasIndex(_pinMaterialIndex, PlayerPrefsKeys.PinsActivated) || _pinMaterialIndex == Globals.newGoldenPinIndex) && i < 100) {
				_pinMaterialIndex = goodsIndexOwnedList[Random.Range(0, goodsIndexOwnedList.Count)];
				i++;
			}

			if (i >= 100) {
				if (goodsIndexOwnedList.Count > 0) {
					_pinMaterialIndex = goodsIndexOwnedList[0];
				} else {
					_pinMaterialIndex = 0;
				}
				i = 0;
			}
				
		} else {
			_pinMaterialIndex = Globals.newGoldenPinIndex;
		}
		
		//Clean Pins
		for (int i = 0; i < transform.GetChildCount (); i++) {
			// Destroy takes effect only after the current frame, so the child count stays fixed
			// while this loop runs.
			Destroy(transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < numOfPins; i++) {
			GameObject pin = (GameObject)Instantiate(pinResource);
			ChangePinTexture (pin, _pinMaterialIndex);
			pin.transform.parent = transform;
			pin.transform.position = mInitialPositions[i];
			pin.transform.rotation = mInitialRotations[i];
			// Every pin except id 0 gets a random spin about its forward axis.
			if (i != 0) {
				pin.transform.Rotate(Vector3.forward*Random.Range(0, 361));
			}
			pin.rigidbody.centerOfMass = new Vector3(pin.rigidbody.centerOfMass.x, pin.rigidbody.centerOfMass.y, CenterOfMassHeight);
			
			// The id ties this TipCollision to its fallenPins slot and its starting pose.
			pin.GetComponentInChildren<TipCollision>().setId(i);
			fallenPins[i] = false;
			
			//Refresh Pins screen
			if (GameObject.Find("Screen_Pins") != null) {
				GameObject.Find("Screen_Pins").GetComponent<PinsOnScreenManager>().RefreshPins(fallenPins);
			}
		}
	}

	void ChangePinTexture(GameObject pin, int materialIndex) {
		pin.renderer.material = Materials.Instance.pinMaterials[materialIndex];
	}

	void ResetSpecificPins(List<int> nonFallenPins) {
		foreach(int i in nonFallenPins) {
			GameObject pin = (GameObject)Instantiate(pinResource);
			ChangePinTexture (pin, _pinMaterialIndex);
			pin.transform.parent = transform;
			pin.transform.position = mInitialPositions[i];
			pin.transform.rotation = mInitialRotations[i];
			pin.rigidbody.centerOfMass = new Vector3(pin.rigidbody.centerOfMass.x, pin.rigidbody.centerOfMass.y, CenterOfMassHeight);
			pin.GetComponentInChildren<TipCollision>().setId(i);
			fallenPins[i] = false;
		}
	}
	
	public bool RemoveFallenPins() {
		// During the full tutorial the pins are left alone and a hit is always reported.
		if (!Globals.ShouldShowFullTutorial) {
			bool wasPinHit = false;
			_pinsStartedMoving = false;
			List<int> nonFallenPins = new List<int>();
			// Every child is destroyed. Fallen ones add to the GameManager counter and set their
			// fallenPins slot, and standing ones are rebuilt upright. For example, with ids 2 and
			// 5 down there are two counter calls and the method returns true.
			for (int i = 0 ; i < transform.GetChildCount() ; i++) {
				TipCollision tipCollision = transform.GetChild(i).GetComponentInChildren<TipCollision>();
				if (tipCollision.hasAlreadyFallen()) {
					wasPinHit = true;
					GameObject.Find("Game Manager").GetComponent<GameManager>().AddPinsCounter();
					fallenPins[tipCollision.getId()] = true;
				} else {
					nonFallenPins.Add(tipCollision.getId());
				}
				Destroy(transform.GetChild(i).gameObject);
			}
			ResetSpecificPins(nonFallenPins);
			return wasPinHit;
		} else {
			return true;
		}
	}
	
	public void PausePinsSounds() {
		for (int i = 0 ; i < transform.GetChildCount() ; i++) {
			Transform child = transform.GetChild(i).Find("internalCollider");
			if (child.audio.isPlaying) {
				// Flags are kept by child position, so Resume restarts only the sounds that were
				// playing when paused.
				_pinsPlayingSound[i] = true;
				child.audio.Pause();
			}
		}
	}

	public void ResumePinsSounds() {
		for (int i = 0 ; i < transform.GetChildCount() ; i++) {
			Transform child = transform.GetChild(i).Find("internalCollider");
			if (_pinsPlayingSound[i] == true) {
				_pinsPlayingSound[i] = false;
				child.audio.Play();
			}
		}
	}
	
	public bool AllPinsStopped() {
		for (int i = 0 ; i < transform.GetChildCount() ; i++) {
			Transform child = transform.GetChild(i);
			// Speeds at or above _crazyPinSpeed do not block: speeds of 0.1 and 1.5 both count as
			// stopped, but 0.5 does not.
			if (child.rigidbody.velocity.magnitude > _maxMagnitudeAllowed && child.rigidbody.velocity.magnitude < _crazyPinSpeed) {
				return false;
			}
		}
		return true;
	}
	
	public bool IsGoldenPin() {
		return _pinMaterialIndex == Globals.newGoldenPinIndex || Globals.HasDoubleCoins;
	}

	public bool PinsStartedMoving() {
		// Latches true on the first nonzero speed and stays true until RemoveFallenPins clears it.
		if (!_pinsStartedMoving) {
			for (int i = 0 ; i < transform.GetChildCount() ; i++) {
				Transform child = transform.GetChild(i);
				Debug.Log(child.rigidbody.velocity.magnitude);
				if (child.rigidbody.velocity.magnitude > 0) {
					Debug.Log("Pins Started Moving!");
					_pinsStartedMoving = true;
					return true;
				}
			}
			return false;
		} else {
			return _pinsStartedMoving;
		}
	}
}
