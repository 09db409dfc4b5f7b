using UnityEngine;

public class BallBetween2PinsCollider : MonoBehaviour {

    /// <summary>
    /// Static, so shared by all instances. Any Ball-tagged object entering the trigger sets it;
    /// here it is cleared only when an instance starts.
    /// </summary>
    public static bool HasTouchedCollider;

    // Use this for initialization
    void Start () {
        HasTouchedCollider = false;
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            HasTouchedCollider = true;
        }
    }
}
