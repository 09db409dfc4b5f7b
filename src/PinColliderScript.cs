using UnityEngine;

public class PinColliderScript : MonoBehaviour {

	
	public static AudioClip soundA;
	public static AudioClip soundB;
	public static AudioClip soundC;
	
	void OnTriggerEnter (Collider other) {
		//If the pin game object have an audio we apply one off the tree sound clips
		if (audio != null) {
			if (other.name=="Ball" || other.name == "Ball" ) {
				float rand = Random.value;
				// Three roughly equal bands: above .66 soundA, above .33 soundB, otherwise soundC.
				audio.clip = rand > .66 ? soundA : rand > .33 ? soundB : soundC;
				audio.Play();
			}
		}
	}
}
