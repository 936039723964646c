/*
 * Finish-line trigger for a level: when the player enters, it swaps banners, shows at most one
 * full-screen ad, adds 100 to the saved TotalAmount, freezes time and audio, shows the completion
 * panel and records the level as finished. The key it writes is what LevelManager polls to unlock
 * the next level, and the static iscomplete tells GUIManager to keep the wheel off.
 */
using UnityEngine;
using admob;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class complete : MonoBehaviour {


    /// <summary>
    /// Limits the finish ad to one per scene load; reset in Start.
    /// </summary>
    bool adBool;
    public GameObject completelevel;

    public static bool iscomplete = false;

    // Use this for initialization
    void Start () {

        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        Admob.Instance().initAdmob("", "ADMOB_INTERSTITIAL_ID");
        Admob.Instance().loadInterstitial();
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        HeyzapAds.start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.fetch("default");

        // AudioListener.pause is global and persists across scene loads, so this undoes the pause
        // set when a previous level was completed.
        AudioListener.pause = false;
        iscomplete = false;
        adBool = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Admob.Instance().removeNativeBanner("gameplay");
            Admob.Instance().showNativeBannerRelative(new AdSize(320, 180), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID_2", "play1");
            if (adBool == true)
            {

                // Tries Heyzap first, then Unity Ads, then a StartApp ad; the last branch runs
                // without a readiness check.
                if (HZInterstitialAd.isAvailable("default"))
                {
                    HZInterstitialAd.show("default");
                    HZInterstitialAd.fetch("default");
                    adBool = false;
                }

                else if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    adBool = false;
                }

                else
                {
                    StartApp.StartAppWrapper.showAd();
                    StartApp.StartAppWrapper.loadAd();
                    adBool = false;
                }
            }

            // A missing key reads 0, so the first finish stores 100; each later finish adds
            // another 100.
            int totalamount = PlayerPrefs.GetInt("TotalAmount");
            totalamount += 100;
            PlayerPrefs.SetInt("TotalAmount", totalamount);
            print(totalamount);

            Time.timeScale = 0.0f;
            // Clears the wheel flag; GUIManager also checks iscomplete, so the wheel stays off
            // after its own Update sets iswheel again.
            GUIManager.iswheel = false;
            iscomplete = true;
            AudioListener.pause = true;
            completelevel.SetActive(true);
            
            // Scene name LevelN stores N under key levelN; LevelManager compares against these
            // exact values.
            if(Application.loadedLevelName == "Level1")
            {
                PlayerPrefs.SetInt("level1", 1);
            }
           
            if (Application.loadedLevelName == "Level2")
            {
                PlayerPrefs.SetInt("level2", 2);
            }
            if (Application.loadedLevelName == "Level3")
            {
                PlayerPrefs.SetInt("level3", 3);
            }
            if (Application.loadedLevelName == "Level4")
            {
                PlayerPrefs.SetInt("level4", 4);
            }
            if (Application.loadedLevelName == "Level5")
            {
                PlayerPrefs.SetInt("level5", 5);
            }
            if (Application.loadedLevelName == "Level6")
            {
                PlayerPrefs.SetInt("level6", 6);
            }
            if (Application.loadedLevelName == "Level7")
            {
                PlayerPrefs.SetInt("level7", 7);
            }
            if (Application.loadedLevelName == "Level8")
            {
                PlayerPrefs.SetInt("level8", 8);
            }
            if (Application.loadedLevelName == "Level9")
            {
                PlayerPrefs.SetInt("level9", 9);
            }
            if (Application.loadedLevelName == "Level10")
            {
                PlayerPrefs.SetInt("level10", 10);
            }
        }
    }

}
