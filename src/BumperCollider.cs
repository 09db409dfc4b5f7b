using UnityEngine;

public class BumperCollider : MonoBehaviour 
{
    private const float xMultiplier = 1.0f;

    // Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag.Equals("Ball"))
        {
            Vector3 ballSpeed = collision.rigidbody.velocity;
            // Mirrors the ball's sideways velocity and keeps y and z. With the multiplier at 1,
            // the size of the speed is unchanged.
            collision.rigidbody.velocity = new Vector3(xMultiplier * ballSpeed.x*(-1), ballSpeed.y, ballSpeed.z);
        }
    }
}
