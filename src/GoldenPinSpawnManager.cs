/*
 * Unity behaviour whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class GoldenPinSpawnManager : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
