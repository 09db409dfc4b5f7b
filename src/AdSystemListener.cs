/*
 * Keeps one persistent listener that decides whether banner ads appear and reacts to ad network
 * callbacks. Start downloads a remote flag and combines it with the local hide-ads setting. The
 * iAd and AdMob callbacks record failures and swap which banner is visible. Once both networks
 * have failed, Update enables the offline ad a single time.
 */
using UnityEngine;
using System.Collections;


public class AdSystemListener : MonoBehaviour {

	public const string appId = "YOUR_ADMOB_APP_ID";
	public const string appId_iOS = "YOUR_ADMOB_IOS_APP_ID";
	
	/// <summary>
	/// Update needs both failure flags; a received iAd clears iAdFailed, but no code here clears
	/// adMobFailed.
	/// </summary>
	private bool iAdFailed;
	private bool adMobFailed;
	
	private bool showedOfflineAd;
	
	private string url = "http://conf.example/android/bowling/meta1.txt";
	
	/// <summary>
	/// Static so it holds across instances and scenes, which limits Start to starting AdMob at most
	/// once.
	/// </summary>
	private static bool alreadyLoadedAd = false;
	
	public static AdSystemListener Instance;
	
	void Awake() {

		// Only the first instance registers and survives scene loads; later copies are destroyed.
		if(Instance == null) {
			GameObject.DontDestroyOnLoad(gameObject);
			Instance = this;
		}
		else {
			Destroy(gameObject);
		}

	}
	
	IEnumerator	Start () {
		
		WWW www = new WWW(url);
        yield return www;

        // check for errors
        if (www.error == null)
        {
			// Any 0 anywhere in the response counts. For example, "10" keeps ads allowed, while
			// "1" hides them.
			if(www.text.Contains("0"))
				Globals.RemoteShouldHideAds = false;
			else
				Globals.RemoteShouldHideAds = true;
			
			Debug.Log(Globals.ShouldHideAds);
			
			// A remote hide is also written into the local ShouldHideAds. A local-only hide also
			// marks the ads prompt as asked.
			if(Globals.RemoteShouldHideAds) {
				Globals.ShouldHideAds = true;
				AdMobFacade.Instance.hide();
			}
			else if(Globals.ShouldHideAds) {
				Debug.Log("Hide Ads");
				
				Globals.braveriaAdsAlreadyAsked = true;
				AdMobFacade.Instance.hide();
				iAdFacade.Instance.hide();
			}
			else if(!alreadyLoadedAd) {									
				AdMobFacade.Instance.startAd( appId );
				AdMobFacade.Instance.show();
				iAdFailed = false;
				
				alreadyLoadedAd = true;
			}
		
		}
        else
        {
			// A download error counts as hide-ads, but neither banner is hidden here.
			Globals.ShouldHideAds = true;
			Globals.braveriaAdsAlreadyAsked = true;
        }
	}

	// Update is called once per frame
	void Update () {
		if(iAdFailed && adMobFailed && !showedOfflineAd) {

			// The search repeats each frame while the object is missing, since showedOfflineAd is
			// set only once it is found.
			GameObject offlineAd = GameObject.Find("OfflineAd");
			Debug.Log("Show Offline Ad!");
			if(offlineAd != null) {
				Debug.Log("Show Offline Ad! 2");
				offlineAd.GetComponent<OfflineAd>().Enable(string.Empty);
				showedOfflineAd = true;
			}
		}
	}
	
	public void OnFailedToReceiveiAd(string error) {
		Debug.Log("AdSystem - On Failed to Receive iAd");	
		
		iAdFailed = true;
		
		if(!Globals.ShouldHideAds) {
			AdMobFacade.Instance.show();
			iAdFacade.Instance.hide();
		}
	}
	
	public void OnFailedToReceiveAdMobAd(string error) {
		adMobFailed = true;
	}
	
	public void OnReceivediAd(string success) {
		Debug.Log("AdSystem - Received iAd");
		
		iAdFailed = false;
		
		if(!Globals.ShouldHideAds) {
			AdMobFacade.Instance.hide();
			iAdFacade.Instance.show();
		}
	}
	
	public void OnClickedOnBanner(string pause) {
		Debug.Log("Banner - Pausing");
		// OnFinishedViewingBanner sets the scale back to 1, not to any earlier value.
		Time.timeScale = 0f;
	}
	
	public void OnFinishedViewingBanner(string pause) {
		Debug.Log("Banner - Unpausing");
		Time.timeScale = 1f;
	}
	
	public void OnApplicationPause(bool appPaused) {
		Debug.Log("OnApplicationFocus, " + appPaused);
		// On resume, AdMob is restarted whenever ads are not hidden, regardless of
		// alreadyLoadedAd.
		if(!appPaused) {
			if(Globals.ShouldHideAds) {
				Debug.Log("Hide Ads");
				AdMobFacade.Instance.hide();
				iAdFacade.Instance.hide();
			}
			else {
				AdMobFacade.Instance.startAd( appId );										
				AdMobFacade.Instance.show();
			}
		}
	}
}
