/*
 * Spawns the car chosen in PlayerPrefs, sets its steering mode from the saved controller type, and
 * runs a six-second loading overlay during which one interstitial may show. Button handlers pause,
 * resume, restart or leave the level, swapping native banners by tag and setting Time.timeScale.
 * Static flags carry the shared state: complete clears iswheel and raises iscomplete, mainmenu
 * reads OnMain, and LevelManager.restart changes what the loading window does. Awake runs before
 * Start, so the car spawned in Awake already exists when Start searches for the Player tag.
 */
using UnityEngine;
using admob;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the saved CarNo value; a stored number at or beyond the array length makes Awake
    /// throw.
    /// </summary>
    public GameObject[] cars;
    private int currentIndex;
    public static bool Steering = false;
    public GameObject CarPos;
    bool adBool;

    public GameObject pausepanel;
    public float loadtime;
    public GameObject loadingpanel;
    public static bool tilt;
    public GameObject playerCar;

    public static bool iswheel;
    public static bool ispauseclick;
    public static bool isresumeclick;
    bool adBool1;
    bool loadingAdBool;
    bool pauseAdBool;

    public static bool OnMain;

    void Awake()
    {
        // GetInt returns 0 for a missing key, so a first run spawns cars[0].
        currentIndex = PlayerPrefs.GetInt("CarNo");

        Instantiate(cars[currentIndex], CarPos.transform.position, CarPos.transform.rotation);

    }

    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        Admob.Instance().initAdmob("", "ADMOB_INTERSTITIAL_ID");
        Admob.Instance().loadInterstitial();
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        HeyzapAds.start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.fetch("default");

        OnMain = false;

        // Replaces any inspector-assigned car with the object tagged Player, expected to be the
        // one just spawned in Awake.
        playerCar = GameObject.FindWithTag("Player");
        ispauseclick = false;
        isresumeclick = false;
        iswheel = false;
        loadtime = 6f;
        adBool = true;
        adBool1 = true;
        pauseAdBool = true;
        loadingAdBool = true;
        // Shows the large play1 banner during loading; addwait1 swaps it for the smaller gameplay
        // banner five seconds later.
        Admob.Instance().showNativeBannerRelative(new AdSize(320, 180), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID_1", "play1");

        Invoke("addwait1", 5);

        loadingpanel.SetActive(true);
        // ControllerType is written by mainmenu: 0 for buttons, 1 for tilt, 2 for the wheel. Type
        // 2 starts with the wheel off, and Update turns it on once loading ends.
        if (PlayerPrefs.GetInt("ControllerType") == 0)
        {
            playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }

        else if (PlayerPrefs.GetInt("ControllerType") == 1)
        {
            playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        else if (PlayerPrefs.GetInt("ControllerType") == 2)
        {
            playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime is zero while timeScale is 0, so the countdown stops during pause. At 60
        // frames per second the six seconds last about 360 frames.
        loadtime -= Time.deltaTime;
        if (loadtime > 0)
        {
            // loadingAdBool allows at most one interstitial per scene load, and only during the
            // loading window.
            if (loadingAdBool && Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
                loadingAdBool = false;
            }
        }

        if (loadtime > 0)
        {
            // After OnRestart the reloaded scene removes banners left from the previous run; the
            // check repeats on every frame of the loading window.
            if (LevelManager.restart && adBool1)
            {
                Admob.Instance().removeNativeBanner("play1");
                Admob.Instance().removeNativeBanner("controlselection1");
            }
        }

        // Runs every frame after loading, so iswheel turns true again even after OnPause cleared
        // it; the checks below switch the wheel off when needed.
        if (loadtime <= 0)
        {
            loadingpanel.SetActive(false);
            iswheel = true;
        }

        // Order matters: this block may turn the wheel on, and the three checks after it switch it
        // off again in the same frame when paused, complete or failed.
        if (PlayerPrefs.GetInt("ControllerType") == 2)
        {
            if (iswheel == true)
            {
                playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            }
            else
            {
                playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            }
        }

        if ((PlayerPrefs.GetInt("ControllerType") == 2 && ispauseclick == true))
        {
            playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        // complete raises iscomplete when the player reaches the finish trigger.
        if ((PlayerPrefs.GetInt("ControllerType") == 2 && complete.iscomplete == true))
        {
            playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }

        if ((PlayerPrefs.GetInt("ControllerType") == 2 && waterscrip.isfailed == true))
        {
            playerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }

    }

    /// <summary>
    /// Shows at most one full-screen ad per scene load (pauseAdBool). It tries Unity Ads, then
    /// Heyzap, then a StartApp splash. Heyzap and StartApp are re-requested after showing so the
    /// next ad is ready.
    /// </summary>
    public void OnPause()
    {
        // Swaps the in-play gameplay banner for the larger play1 banner while the pause panel is
        // up.
        Admob.Instance().removeNativeBanner("gameplay");
        Admob.Instance().showNativeBannerRelative(new AdSize(320, 180), AdPosition.TOP_RIGHT, 0,"ADMOB_NATIVE_BANNER_ID_2", "play1");
        iswheel = false;
        ispauseclick = true;

        if (pauseAdBool == true)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                pauseAdBool = false;
            }


            else if (HZInterstitialAd.isAvailable("default"))
            {
                HZInterstitialAd.show("default");
                HZInterstitialAd.fetch("default");
                pauseAdBool = false;
            }

            else if (pauseAdBool == true)
            {
                StartApp.StartAppWrapper.showSplash();
                StartApp.StartAppWrapper.loadAd();
                pauseAdBool = false;
            }

        }
         
        // Set after the ad call; with timeScale at 0, physics and the loading countdown stop while
        // paused.
        Time.timeScale = 0.0f;
        pausepanel.SetActive(true);
    }

    public void OnResume()
    {
        // Reverses OnPause: the gameplay banner comes back, play1 is removed and time resumes.
        Admob.Instance().showNativeBannerRelative(new AdSize(380, 90), AdPosition.TOP_CENTER, 0, "ADMOB_NATIVE_BANNER_ID_3", "gameplay");
        Admob.Instance().removeNativeBanner("play1");
        ispauseclick = false;
        Time.timeScale = 1.0f;
        pausepanel.SetActive(false);

    }

    public void OnRestart()
    {
        // Static fields survive the reload, so setting restart makes the new instance's Update
        // remove old banners during its loading window.
        Application.LoadLevel(Application.loadedLevel);
        iswheel = true;
        LevelManager.restart = true;
        Time.timeScale = 1.0f;
        Invoke("addwait", 5);
    }

    public void OnMainmenu()
    {
        // mainmenu reads OnMain to show its loading panel and an interstitial on return.
        OnMain = true;
        Admob.Instance().removeNativeBanner("play1");
        Admob.Instance().removeNativeBanner("controlselection1");
        Time.timeScale = 1.0f;
        Application.LoadLevel(0);
    }

    public void OnNext()
    {
        Admob.Instance().showNativeBannerRelative(new AdSize(320, 180), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID_2", "play1");
        iswheel = true;
        Time.timeScale = 1.0f;
        // Loads scene 2, the same index the control-selection buttons in mainmenu load.
        Application.LoadLevel(2);

    }

    public void OnYes()
    {

    }

    public void OnNo()
    {

    }

    private void AdClosed(object obj, System.EventArgs args)
    {
        // Pushing loadtime below zero makes the next Update hide the loading panel and enable the
        // wheel at once.
        loadtime = -1f;
    }

    public void addwait()
    {
        // Called through Invoke five seconds after OnRestart.
        Admob.Instance().showNativeBannerRelative(new AdSize(380, 90), AdPosition.TOP_CENTER, 0, "ADMOB_NATIVE_BANNER_ID_3", "gameplay");
    }

    public void addwait1()
    {
        // Called through Invoke from Start; swaps the loading-time play1 banner for the gameplay
        // banner.
        Admob.Instance().removeNativeBanner("play1");
        Admob.Instance().showNativeBannerRelative(new AdSize(380, 90), AdPosition.TOP_CENTER, 0, "ADMOB_NATIVE_BANNER_ID_3", "gameplay");
    }
}
