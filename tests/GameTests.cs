// Tests of the jobs in shared/JOBS.md and the rules they rest on, driven through the start's scenes and commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using admob;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share the engine's static state, so the assembly turns off parallel runs and the
/// constructor resets that state. Each test then drives the game through Host.Do, as typed commands
/// would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The spelled-out numbers build the level methods' names, InLevelOne to InLevelTen; the index
    /// is level - 1.
    /// </summary>
    static readonly string[] Levels = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };
    readonly StringWriter output = new StringWriter();

    // Static state outlives a scene load, as in Unity, so each test starts it afresh before scene 0 loads.
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Engine.quit = false;
        GUIManager.OnMain = false;
        LevelManager.restart = false;
        Admob.Instance().banners.Clear();
        // Output is redirected before Begin, so scene 0's load line and any ad it shows land in
        // this test's own writer.
        Console.SetOut(output);
        Host.Begin();
    }

    static void Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Do(line);
        }
    }

    static void Enter(string control = "ButtonControl")
    {
        // Each click's closing Flush loads the next scene before the following click looks for its
        // method: menu, then control selection, then level selection, then Level1 at index 3.
        Do("click OnPlay", "click " + control, "click InLevelOne");
    }

    static bool Shows(string name)
    {
        // True only for an object that is active in the hierarchy of the loaded scene; hidden
        // panels and the prefab car don't count.
        return GameObject.Find(name) != null;
    }

    static List<string> Banners { get { return Admob.Instance().banners; } }

    /// <summary>
    /// Throws if no Player is in the scene, so it can only be used inside a level.
    /// </summary>
    static RCCCarControllerV2 Car { get { return GameObject.FindWithTag("Player").GetComponent<RCCCarControllerV2>(); } }

    int Count(string start)
    {
        // Counts the output lines that start with the prefix; after Fresh the count covers only
        // what came later.
        return output.ToString().Split('\n').Count(line => line.StartsWith(start));
    }

    void Fresh()
    {
        output.GetStringBuilder().Clear();
    }

    [Fact]
    public void PolicyGateStaysUntilAccepted()
    {
        Assert.True(Shows("policypanel"));
        // Declining shows declinepanel alongside the policy panel, which stays up until accept;
        // the splash ad waits for acceptance.
        Do("click decline", "wait 0.1");
        Assert.True(Shows("declinepanel"));
        Assert.True(Shows("policypanel"));
        Do("click ok", "click link");
        Assert.False(Shows("declinepanel"));
        Assert.Contains("open https://policy.example/p/privacy-policy.html\n", output.ToString());
        Assert.Equal(0, Count("ad: StartApp splash"));
        Do("click accept", "wait 1");
        Assert.False(Shows("policypanel"));
        Assert.Equal(1, Count("ad: StartApp splash"));
    }

    [Fact]
    public void MenuLoadsControlSelectionAndOpensTheStore()
    {
        // OnPlay loads scene 1, which Menu also builds, so OnMore and OnRate are found there.
        Do("click OnPlay", "click OnMore", "click OnRate");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("open http://play.google.com/store/apps/developer?id=", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/details?id=", output.ToString());
    }

    [Fact]
    public void QuitDialogHidesOnNoAndEndsTheProgramOnYes()
    {
        // Waiting past the menu's four-second banner swap lets the test see OnExit take mainmenu3
        // down and onNo put it back.
        Do("wait 5", "click OnExit");
        Assert.True(Shows("quitpanel"));
        Assert.DoesNotContain("mainmenu3", Banners);
        Do("click onNo");
        Assert.False(Shows("quitpanel"));
        Assert.Contains("mainmenu3", Banners);
        // Main reads this input: onyes ends the loop through Engine.quit, so look never runs and
        // no banners line is written.
        Console.SetIn(new StringReader("click onyes\nlook\n"));
        Host.Main();
        Assert.DoesNotContain("banners:", output.ToString());
    }

    [Fact]
    public void ControllerOptionsHidesThenShowsTheSchemeButtons()
    {
        string[] buttons = { "steeringControlBtn", "buttonsControlBtn", "tiltControlBtn" };
        Do("click ControllerOptions", "wait 0.1");
        Assert.DoesNotContain(buttons, Shows);
        Do("click ControllerOptions", "wait 0.1");
        Assert.All(buttons, button => Assert.True(Shows(button)));
    }

    [Theory]
    [InlineData("ButtonControl", 0, false, false)]
    [InlineData("tileControl", 1, true, false)]
    [InlineData("SteerringControl", 2, false, true)]
    public void ControlSchemeIsStoredAndSteersTheCar(string button, int type, bool accelerometer, bool wheelAfterLoading)
    {
        // ControlSelection stores the scheme and loads LevelSelection at index 2. Wheel steering
        // is expected only after the 6 s loading phase, while the accelerometer setting holds from
        // the start.
        Do("click OnPlay", "click " + button);
        Assert.Equal(type, PlayerPrefs.GetInt("ControllerType"));
        Assert.Equal(2, Application.loadedLevel);
        Do("click InLevelOne");
        Assert.Equal(accelerometer, Car.useAccelerometerForSteer);
        Assert.False(Car.steeringWheelControl);
        Do("wait 6");
        Assert.Equal(accelerometer, Car.useAccelerometerForSteer);
        Assert.Equal(wheelAfterLoading, Car.steeringWheelControl);
    }

    [Fact]
    public void LevelButtonsRemoveMenuBannersAndLoadTheirScenes()
    {
        Do("click OnPlay", "click ButtonControl");
        // Range(2, 9) covers lock2 to lock10, all of them locked before any level is finished.
        Assert.All(Enumerable.Range(2, 9), n => Assert.True(Shows("lock" + n)));
        for (int level = 1; level <= 10; level++)
        {
            // Called as a click is, then checked before the scene load that ends the command.
            Engine.Call(GameObject.Find("LevelManager").GetComponent<LevelManager>(), "InLevel" + Levels[level - 1]);
            Assert.DoesNotContain("play1", Banners);
            // Level n loads at index n + 2 under the name Level n; OnNext then returns to
            // LevelSelection.
            Engine.Flush();
            Assert.Equal(level + 2, Application.loadedLevel);
            Assert.Equal("Level" + level, Application.loadedLevelName);
            Do("click OnNext");
        }
    }

    [Fact]
    public void CoinsShowTheStoredTotal()
    {
        Do("click OnPlay", "click ButtonControl");
        Assert.Equal("0", GameObject.Find("money").GetComponent<Text>().text);
        PlayerPrefs.SetInt("TotalAmount", 250);
        // One command later the coins text reads the new total, so it must be refreshed while the
        // scene runs, not only at load.
        Do("wait 0.1");
        Assert.Equal("250", GameObject.Find("money").GetComponent<Text>().text);
    }

    [Fact]
    public void LevelStartsWithTheCarAtCarPosBehindTheLoadingPanel()
    {
        Do("click OnPlay", "click ButtonControl");
        // Cleared so the count holds only the level's own ads. After 5 s the loading panel still
        // shows and play1 has become gameplay; by 6 s the panel is gone and one interstitial has
        // shown.
        Fresh();
        Do("click InLevelOne");
        Assert.Equal(GameObject.Find("CarPos").transform.position, GameObject.FindWithTag("Player").transform.position);
        Assert.True(Shows("loadingpanel"));
        Assert.Contains("play1", Banners);
        Do("wait 5");
        Assert.True(Shows("loadingpanel"));
        Assert.DoesNotContain("play1", Banners);
        Assert.Contains("gameplay", Banners);
        Do("wait 1");
        Assert.False(Shows("loadingpanel"));
        Assert.Equal(1, Count("ad: admob interstitial"));
    }

    [Fact]
    public void PauseShowsOneAdPerSceneLoadAndResumeRunsTime()
    {
        Enter();
        // Waits out the loading phase so its interstitial isn't counted.
        Do("wait 6");
        Fresh();
        Do("click OnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shows("pausepanel"));
        // Two seconds at time scale 0 still run frames, each with zero deltaTime; the two pauses
        // together bring only one ad.
        Do("wait 2", "click OnResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shows("pausepanel"));
        Do("click OnPause", "click OnResume");
        Assert.Equal(1, Count("ad: "));
    }

    [Fact]
    public void RestartMainMenuAndNextSetTimeRunningAgain()
    {
        Enter();
        // Restart reloads Level1 at index 3 and sets LevelManager.restart, while next and main
        // menu load 2 and 0. Finishing froze time, so each of them must set the time scale back to
        // 1.
        Do("touch finish", "click OnRestart");
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(LevelManager.restart);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("play1", Banners);
        Do("touch finish", "click OnNext");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        Do("click InLevelOne", "touch finish", "click OnMainmenu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shows("loadingpanel"));
        Assert.False(GUIManager.OnMain);
    }

    [Fact]
    public void FinishingPaysFreezesAndRecordsTheLevel()
    {
        Enter();
        Do("wait 6");
        Fresh();
        Do("touch finish");
        // Finishing pays 100, freezes time and audio, and stores the level number under its key;
        // the second level brings the total to 200.
        Assert.Equal(100, PlayerPrefs.GetInt("TotalAmount"));
        Assert.True(Shows("completelevel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("level1"));
        Assert.Equal(1, Count("ad: "));
        Do("click OnNext", "click InLevelTwo", "touch finish");
        Assert.Equal(200, PlayerPrefs.GetInt("TotalAmount"));
        Assert.Equal(2, PlayerPrefs.GetInt("level2"));
    }

    [Fact]
    public void FallingInTheWaterFailsTheLevel()
    {
        // SteerringControl turns wheel steering on after loading, so the fall has to turn it off.
        Enter("SteerringControl");
        Do("wait 6");
        Fresh();
        Do("touch water", "wait 0.1");
        Assert.True(Shows("Failpanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.False(Car.steeringWheelControl);
        Assert.Equal(1, Count("ad: "));
    }

    [Fact]
    public void CubeShowsTone1ForThreeSeconds()
    {
        Enter();
        Do("touch cube");
        Assert.False(Shows("cube"));
        Assert.True(Shows("tone1"));
        // 2.9 s is 186 frames (185.6 rounded) and 0.1 s is 6 (6.4 rounded), 192 in all, which is
        // exactly 3 s at 1/64 s, so the three seconds end on the last of them.
        Do("wait 2.9");
        Assert.True(Shows("tone1"));
        Do("wait 0.1");
        Assert.False(Shows("tone1"));
    }

    [Fact]
    public void BrakeLightShowsWhileReversing()
    {
        Enter();
        // A frame passes after each switch so the brake light can follow the reversing flag.
        Do("reverse on", "wait 0.1");
        Assert.True(Shows("breaklight"));
        Do("reverse off", "wait 0.1");
        Assert.False(Shows("breaklight"));
    }

    [Fact]
    public void ShowcaseCarTurnsSpeedDegreesAFrameAboutTheDownAxis()
    {
        var car = GameObject.Find("showcar");
        var before = car.transform.rotation.eulerAngles;
        Do("wait 1");
        var after = car.transform.rotation.eulerAngles;
        // One second is 64 frames, each turning y by -speed and wrapping into [0, 360). From 0
        // with speed 1, y ends at (0 - 64 + 360) % 360 = 296.
        Assert.Equal((before.y - 64 * car.GetComponent<carrotation>().speed + 360) % 360, after.y);
        Assert.Equal(0f, after.x);
        Assert.Equal(0f, after.z);
    }

    [Fact]
    public void MenuSwapsItsBannerAfterFourSecondsAndShowsOneInterstitial()
    {
        Assert.Equal(new[] { "main" }, Banners);
        // 3.9 s is 250 frames and 0.2 s is 13 more, so the two checks fall on either side of the
        // four-second swap.
        Do("wait 3.9");
        Assert.Equal(new[] { "main" }, Banners);
        Do("wait 0.2");
        Assert.Equal(new[] { "mainmenu3" }, Banners);
        Do("wait 2");
        Assert.Equal(1, Count("ad: admob interstitial"));
    }

    [Fact]
    public void FinishingEachLevelUnlocksTheNextAloneAndReplaysPayAgain()
    {
        Do("click OnPlay", "click ButtonControl");
        for (int level = 1; level <= 10; level++)
        {
            // After finishing level n, lock k shows only for k > n + 1. After level 1, lock2 is
            // gone and lock3 to lock10 remain.
            Do("click InLevel" + Levels[level - 1], "touch finish", "click OnNext");
            Assert.Equal(level, PlayerPrefs.GetInt("level" + level));
            Assert.All(Enumerable.Range(2, 9), n => Assert.Equal(n > level + 1, Shows("lock" + n)));
        }
        Do("click InLevelOne", "touch finish");
        // Eleven finishes at 100 each, the replay of level 1 included, make 1100.
        Assert.Equal(1100, PlayerPrefs.GetInt("TotalAmount"));
    }

    [Fact]
    public void PauseStopsTheLoadingCountdownAndInvokeTimers()
    {
        Enter();
        // At time scale 0 each frame's deltaTime is 0, so ten seconds of frames move neither the
        // loading countdown nor the cube's Invoke timer.
        Do("touch cube", "click OnPause", "wait 10");
        Assert.True(Shows("loadingpanel"));
        Assert.True(Shows("tone1"));
        Do("click OnResume", "wait 6");
        Assert.False(Shows("loadingpanel"));
        Assert.False(Shows("tone1"));
    }

    [Fact]
    public void WheelSteeringIsOffWhilePausedOrFinished()
    {
        Enter("SteerringControl");
        Do("wait 6", "click OnPause", "wait 0.1");
        Assert.False(Car.steeringWheelControl);
        Do("click OnResume", "wait 0.1");
        Assert.True(Car.steeringWheelControl);
        Do("touch finish", "wait 0.1");
        Assert.False(Car.steeringWheelControl);
    }

    [Fact]
    public void EachScriptShowsOneFullScreenAdPerSceneLoad()
    {
        Enter();
        Do("wait 6");
        Fresh();
        // Touching finish twice and water twice brings two ads: one per script, however often it
        // fires.
        Do("touch finish", "touch finish", "touch water", "touch water");
        Assert.Equal(2, Count("ad: "));
        Fresh();
        // The restart's scene load lets the level show its interstitial again, and pausing adds
        // one more.
        Do("click OnRestart", "wait 6", "click OnPause");
        Assert.Equal(1, Count("ad: admob interstitial"));
        Assert.Equal(2, Count("ad: "));
    }

    [Fact]
    public void StartAnswersLinesItCannotFollowAndGoesOn()
    {
        Fresh();
        // OnPause has no active script on the menu, touch finds no car there, fly is no command
        // and soon is no number. OnPlay still loads scene 1 after all of them.
        Do("click OnPause", "touch finish", "fly", "wait soon", "click OnPlay");
        Assert.StartsWith("no button OnPause here\nno car here\ncan't follow: fly\ncan't follow: wait soon\nscene 1 ControlSelection\n", output.ToString());
    }
}
