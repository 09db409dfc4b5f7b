// Stand-in for the swipe-trail script TimedTrailRenderer (plain stand-in: keeps the three values ThrowInput sets).
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour {
    public int currentSwipeIndex;
    public int firstEffectIndex;
    public float effectForce;
}
