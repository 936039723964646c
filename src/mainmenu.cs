/*
 * Main menu: until the privacy policy is accepted it keeps the policy panel shown, and after
 * acceptance it shows one StartApp splash. A six-second countdown allows an interstitial early on,
 * with an extra loading panel when GUIManager.OnMain marks a return from gameplay. Banners are
 * swapped by tag, with a timed Invoke replacing the opening banner. The control buttons store
 * ControllerType and load scene 2, where GUIManager reads that value.
 */
using UnityEngine;
using admob;

public class mainmenu : MonoBehaviour {
    public float loadtime;
    public GameObject loadingpanel;
    public GameObject steeringControlBtn;
    public GameObject buttonsControlBtn;
    public GameObject tiltControlBtn;
    /// <summary>
    /// Toggled by ControllerOptions; it starts false, so the first press hides the three control
    /// buttons.
    /// </summary>
    public bool isPressed;
    public static bool steering;
    public static bool tilt;
    public GameObject backSound;

    public GameObject steeringpanel;

    public GameObject quitpanel;

    bool adBool;

    public GameObject policypanel;

    public GameObject declinepanel;

    /// <summary>
    /// Keeps the splash to once per menu visit, since Update checks the policy every frame.
    /// </summary>
    private bool splashadbool = true;

	// Use this for initialization
	void Start () {
        Admob.Instance().initAdmob("", "ADMOB_INTERSTITIAL_ID");
        Admob.Instance().loadInterstitial();
        // Removes the play1 banner GUIManager may have left shown in gameplay.
        Admob.Instance().removeNativeBanner("play1");

        quitpanel.SetActive(false);
        // GameObject.Find only returns active objects, so BackSound must be active when this runs
        // or the next line throws.
        backSound = GameObject.Find("BackSound");
        backSound.SetActive(true);
        loadtime = 6f;
        adBool = true;
        steeringControlBtn.SetActive(true);
        buttonsControlBtn.SetActive(true);
        tiltControlBtn.SetActive(true);

        Admob.Instance().showNativeBannerRelative(new AdSize(300, 280), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID_1", "main");
        // Four seconds later addwait3 replaces the large main banner with the smaller mainmenu3
        // one.
        Invoke("addwait3", 4);
	}
	
	// Update is called once per frame
	void Update () {

        // A missing policy key reads 0, so the panel shows until accept stores 1; the next frame
        // hides it and runs the splash block.
        if (PlayerPrefs.GetInt("policy") == 1)
        {
            policypanel.SetActive(false);
            if (splashadbool == true)
            {
                StartApp.StartAppWrapper.init();
                StartApp.StartAppWrapper.loadAd();
                StartApp.StartAppWrapper.showSplash();
                splashadbool = false;
            }
        }
        else
        {
            policypanel.SetActive(true);
        }

        loadtime -= Time.deltaTime;
        if (loadtime > 0)
        {
            if (GUIManager.OnMain == true)
            {
                loadingpanel.SetActive(true);

                // OnMain stays true until an interstitial actually shows here.
                if (Admob.Instance().isInterstitialReady())
                {
                    Admob.Instance().showInterstitial();
                    GUIManager.OnMain = false;
                }
            }

            if (adBool == true && Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
                adBool = false;
            }
        }
        // Hides the loading panel once the six seconds pass, whether or not an ad was shown.
        if (loadtime <= 0)
        {
            loadingpanel.SetActive(false);
        }
	    

	}

    public void OnPlay()
    {

        Admob.Instance().removeNativeBanner("mainmenu3");
        Application.LoadLevel(1);
    }

    public void OnMore()
    {
        Application.OpenURL("http://play.google.com/store/apps/developer?id=Sample+Works");
    }

    public void OnRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.sampleworks.drive.jeep.offroad.stunt.simulator.apps");
    }

    public void OnExit()
    {
        Admob.Instance().removeNativeBanner("mainmenu3");

        quitpanel.SetActive(true);
    }

    private void AdClosed(object obj, System.EventArgs args)
    {
        // Pushing loadtime below zero ends the loading window on the next Update.
        loadtime = -1f;
    }

    public void ControllerOptions()
    {
        isPressed = !isPressed;
        if (!isPressed)
        {
            steeringControlBtn.SetActive(true);
            buttonsControlBtn.SetActive(true);
            tiltControlBtn.SetActive(true);
        }
        if (isPressed)
        {
            steeringControlBtn.SetActive(false);
            buttonsControlBtn.SetActive(false);
            tiltControlBtn.SetActive(false);
        }
    }

    public void SteerringControl()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        steeringControlBtn.SetActive(true);
        buttonsControlBtn.SetActive(false);
        tiltControlBtn.SetActive(false);
        isPressed = false;
        // Values read by GUIManager: 2 for the wheel, 0 for buttons, 1 for tilt.
        PlayerPrefs.SetInt("ControllerType", 2);
        Application.LoadLevel(2);
    }

    public void ButtonControl()
    {

        Admob.Instance().removeNativeBanner("controlselection1");
        steeringControlBtn.SetActive(false);
        buttonsControlBtn.SetActive(true);
        tiltControlBtn.SetActive(false);
        isPressed = false;
        PlayerPrefs.SetInt("ControllerType", 0);

        Application.LoadLevel(2);

    }

    public void tileControl()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        steeringControlBtn.SetActive(false);
        buttonsControlBtn.SetActive(false);
        tiltControlBtn.SetActive(true);
        isPressed = false;
        PlayerPrefs.SetInt("ControllerType", 1);
        Application.LoadLevel(2);

    }

    public void onyes()
    {
        Application.Quit();
    }

    public void onNo()
    {
        // Brings back the mainmenu3 banner that OnExit removed when the quit panel opened.
        Admob.Instance().showNativeBannerRelative(new AdSize(340, 135), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID_2", "mainmenu3");

        quitpanel.SetActive(false);
    }

    public void addwait3()
    {
        Admob.Instance().removeNativeBanner("main");
        Admob.Instance().showNativeBannerRelative(new AdSize(340, 135), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID_2", "mainmenu3");
    }

    public void accept()
    {
        // Update sees the stored 1 on the next frame and hides the policy panel.
        PlayerPrefs.SetInt("policy", 1);
    }

    public void decline()
    {
        // Storing 0 keeps the policy panel showing on every frame until accept is pressed.
        PlayerPrefs.SetInt("policy", 0);
        declinepanel.SetActive(true);
    }

    public void ok()
    {
        declinepanel.SetActive(false);
    }

    public void link()
    {
        Application.OpenURL("https://policy.example/p/privacy-policy.html");
        
    }
}
