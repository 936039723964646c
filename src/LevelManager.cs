/*
 * Level-select screen: on every frame it hides the lock overlay of each level whose predecessor
 * has been finished, reading the PlayerPrefs keys that complete writes. Each button removes
 * leftover menu banners, clears the restart flag and loads the scene for its level. Scene indices
 * run from 3 for level one to 12 for level ten, so a level's index is its number plus two.
 */
using UnityEngine;
using admob;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// lock2 to lock10 cover levels two to ten; level one has no lock field.
    /// </summary>
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject lock5;
    public GameObject lock6;
    public GameObject lock7;
    public GameObject lock8;
    public GameObject lock9;
    public GameObject lock10;

    /// <summary>
    /// Read by GUIManager during its loading window; set by GUIManager.OnRestart and cleared here.
    /// </summary>
    public static bool restart;
    public GameObject loadingscreen;

    // Use this for initialization
    void Start()
    {
        // Clears a restart flag carried over from gameplay, since static fields survive scene
        // loads.
        restart = false;
        loadingscreen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Key levelN holds N once level N is finished, so finishing level N unlocks level N+1.
        // Example: completing Level3 stores level3 = 3, which hides lock4. Missing keys read 0 and
        // leave their locks shown. Polling every frame picks up changes without any event.
        if (PlayerPrefs.GetInt("level1") == 1)
        {
            lock2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level2") == 2)
        {
            lock3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level3") == 3)
        {
            lock4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level4") == 4)
        {
            lock5.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level5") == 5)
        {
            lock6.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level6") == 6)
        {
            lock7.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level7") == 7)
        {
            lock8.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level8") == 8)
        {
            lock9.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level9") == 9)
        {
            lock10.SetActive(false);
        }

    }
    /// <summary>
    /// Level one is scene 3; each later button adds one, up to scene 12 for level ten.
    /// </summary>
    public void InLevelOne()
    {
        // Removes the banners the menu and control-selection screens may have left up, by their
        // tags.
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");
        restart = false;
        Time.timeScale = 1.0f;
        loadingscreen.SetActive(true);
        Application.LoadLevel(3);
    }

    public void InLevelTwo()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        loadingscreen.SetActive(true);
        Application.LoadLevel(4);

    }
    public void InLevelThree()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        loadingscreen.SetActive(true);
        Application.LoadLevel(5);

    }

    public void InLevelFour()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(6);
    }

    public void InLevelFive()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(7);
    }
    public void InLevelSix()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(8);
    }

    public void InLevelSeven()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(9);
    }
    public void InLevelEight()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(10);
    }

    public void InLevelNine()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(11);
    }
    public void InLevelTen()
    {
        Admob.Instance().removeNativeBanner("controlselection1");
        Admob.Instance().removeNativeBanner("play1");

        restart = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel(12);
    }
}
