using UnityEngine;

public class OfferRotator : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Resets timeScale in case an earlier scene paused it, since this spin relies on physics.
        Time.timeScale = 1f;
        rigidbody.angularVelocity = Vector3.up;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
