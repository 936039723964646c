/*
 * When the player touches this trigger, ends the run: it shows at most one interstitial ad per
 * scene load, freezes time, pauses audio, sets the static isfailed flag and opens the fail panel.
 * Start sets up the ad networks and resets the flag, the audio pause and the panel.
 */
using UnityEngine;
using UnityEngine.UI;

using StartApp;


public class waterscrip : MonoBehaviour {

	/// <summary>
	/// Static values survive a scene reload, so Start must set this back to false.
	/// </summary>
	public static bool isfailed=false;
	public GameObject Failpanel;
	bool adBool;
	void Start () {
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		admob.Admob.Instance ().initAdmob (string.Empty, "YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance ().loadInterstitial();
		StartAppWrapper.init();  
		StartAppWrapper.loadAd();
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);  
		HZInterstitialAd.fetch("default");
		AudioListener.pause=false;
		isfailed=false;
		// Set to false after the first interstitial is shown, which keeps later triggers in this
		// load from showing another.
		adBool = true;
		Failpanel.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	public void OnTriggerEnter(Collider col)
	{		
		
		if(col.tag=="Player")
		{	
			
			admob.Admob.Instance().removeNativeBanner("gameplay");
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(320, 180), admob.AdPosition.TOP_RIGHT, 0,"YOUR_ADMOB_NATIVE_BANNER_ID","play1");	
			
				if(adBool)
				{
		
			// Heyzap is tried first. It fetches again right after showing so the next ad is ready,
			// and StartApp is used when no Heyzap ad is ready.
			if(HZInterstitialAd.isAvailable("default"))
				{
					HZInterstitialAd.show("default");
					HZInterstitialAd.fetch("default");
					adBool = false;
				}
			
			else if(adBool)
			{

				StartAppWrapper.showAd();
				StartAppWrapper.loadAd(); 
				adBool=false;
			
			}
			else if (UnityEngine.Advertisements.Advertisement.IsReady ())
			
				{
					UnityEngine.Advertisements.Advertisement.Show ();
					adBool = false;
				}
			else
			{
			
			}

				}
			// A timeScale of 0 stops physics and time-based movement. The audio stays paused until
			// Start runs again.
			Time.timeScale=0;
			GUIManager.iswheel=false;
			isfailed=true;
			AudioListener.pause=true;
			Failpanel.SetActive(true);
			
		}
	}
}
