/*
 * Backs the golden pin notice: one action opens a prefilled email draft, and the other hides the
 * notice's parent.
 */
using UnityEngine;

public class GoldenPinNoticeManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void EmailUs() {
		Application.OpenURL( "mailto:contact@game.example?subject=Email&body=from Unity" );
	}
	
	public void Close() {
		Globals.Instance().ToggleChildren(false, transform.parent);
	}
}
