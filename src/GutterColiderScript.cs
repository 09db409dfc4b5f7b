using UnityEngine;

public class GutterColiderScript : MonoBehaviour 
{
	public static AudioClip soundA;
	public static AudioClip soundB;


	void OnTriggerEnter (Collider other) 
	{
		//if we hit the the other game object is named Ball
		if(other.name == "Ball" )
		{
		
			Rigidbody ball = other.rigidbody;
			//maintain the velocity on the z plane
			ball.velocity = new Vector3( 0 , 0 , ball.velocity.z);
			//spining of the ball
			ball.angularVelocity = new Vector3(5,0,0);
			GameManager.ballOnGutter = true;
			playSound();
		}	
	}
	void playSound()
	{
		AudioSource audioSource = audio;
		// Random.value lies in [0,1], so each clip plays about half the time.
		audioSource.clip = Random.value > .5 ? soundA : soundB;
		audioSource.Play();
	}
}
