/*
 * Shows child PlaneN for each standing pin and the matching PlaneN under Screen_PinsOFF for each
 * fallen one, reading fallenPins[N-1].
 */
using UnityEngine;

public class PinsOnScreenManager : MonoBehaviour {
	
	public void RefreshPins (bool[] fallenPins) {
		if (GameObject.Find("Plane1") != null) {
			for (int i = 1; i <= transform.GetChildCount(); i++) {
				transform.Find("Plane" + i).renderer.enabled = (!fallenPins[i-1]);
				GameObject.Find("Screen_PinsOFF").transform.Find("Plane" + i).renderer.enabled = (fallenPins[i-1]);
			}
		}
	}
}
