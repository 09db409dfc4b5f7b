/*
 * Start and Update are both empty, so attaching this component adds no behaviour.
 */
using UnityEngine;

public class OfferManager : MonoBehaviour {
    
    void Start () {
	
    }
    
    
    void Update () {
	
    }
}
