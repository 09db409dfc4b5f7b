/*
 * Fetches a remote text flag at startup and either hides the TapJoy button or wires it to
 * tapJoyResponse. If the request fails, it sets Globals.ShouldHideAds instead.
 */
using UnityEngine; 
using System.Collections;

public class TapjoyRemoteControl : MonoBehaviour
{
	public static bool RemoteShouldHideTapjoy { get; private set; }
	public static bool ShouldHideTapjoyButton { get; private set; }

	public TapJoyResponse tapJoyResponse;
	public Transform tapJoyButton;
	string url = "http://conf.gamestudio.example/android/bowling/metaTapjoy.txt";
	IEnumerator Start()
	{
		WWW www = new WWW( url );
		
	    yield return www;
		
	    if( www.error == null )
		{
			// Any "0" anywhere in the text counts as show, so "10" shows the button; text without
			// a 0 hides it.
			RemoteShouldHideTapjoy = (www.text.Contains("0")) ? false : true;

			if (RemoteShouldHideTapjoy)
			{
				Globals.Instance().ToggleChildren(false, tapJoyButton);
				ShouldHideTapjoyButton = true;
			}
			else
			{
				tapJoyButton.GetComponent<UIButton>().scriptWithMethodToInvoke = tapJoyResponse;
			}
		}
		else
		{
			Globals.ShouldHideAds = true;
		}
	}
}
