using UnityEngine;

public class PitColliderScript : MonoBehaviour {

	public static AudioClip soundA;
	public static AudioClip soundB;

	void OnTriggerEnter (Collider other) {
		//if the other hit us with game object named Ball
		if(other.name == "Ball" )
		{
			Rigidbody ball = other.rigidbody;
			//stop the spin
			ball.angularVelocity = Vector3.zero;	
			//apply one of the sound based on the soundA or soundB
			AudioSource audioSource = audio;
			// Even odds between soundA and soundB, since Random.value lies in [0,1].
			audioSource.clip = Random.value > .5 ? soundA : soundB;
			audioSource.Play();
		}
	}
}
