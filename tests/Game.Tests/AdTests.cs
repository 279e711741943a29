/*
 * Each test builds a scene in code with UnityHost.RegisterScene, loads it with LoadFirstScene, and
 * steps or taps through it. It then checks what the AppLovin, AdmobIntersitialLoader and
 * Chartboost classes recorded as requested or shown, along with the active scene name and
 * UnityHost.Errors. Builders pass the objects they make back through captured locals, which are
 * set only when the scene loads. Static game state such as AppLovinEventListner.sessioncount,
 * SelectionScene.showremoveAds and the removeads pref outlives scene loads, so tests set it before
 * acting. Registering a scene name again replaces its builder, which lets a helper rebuild the
 * same level fresh on every call.
 */
using System;
using System.Linq;
using ChartboostSDK;
using MobileNativePopups;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Interstitials, the banner and the AppLovin rewarded video.
public class AdTests : GameTest
{
    /// <summary>
    /// Reads the name the SceneManager stub takes from Engine.activeScene, so it changes only once
    /// a load has run.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// The child is made at the parent's position and then parented, so it starts exactly on the
    /// parent's spot.
    /// </summary>
    static GameObject Child(string name, GameObject parent, params Type[] types)
    {
        GameObject go = Make(name, parent.transform.position, types);
        go.transform.parent = parent.transform;
        return go;
    }

    // A dentist level at its end: the completion dialog LevelCompleteDilogue / panel / button_thanks.
    static GameObject CompletedLevel()
    {
        // Stays null until LoadFirstScene runs the builder below, so it is only read after the
        // load.
        GameObject thanks = null;
        // Each call replaces the Level1 builder, while the scene keeps the build index it got the
        // first time it was registered.
        UnityHost.RegisterScene("Level1", () =>
        {
            UnityHost.MainCamera();
            Make("AppLovinListner", Vector3.zero, typeof(AppLovinEventListner));
            GameObject panel = Child("panel", Make("LevelCompleteDilogue", Vector3.zero));
            thanks = Child("button_thanks", panel, typeof(BoxCollider2D), typeof(AudioSource), typeof(LevelCompleteDialogue));
            // Sets the field the Inspector would set, so the script has a sound to play on the
            // tap.
            thanks.GetComponent<LevelCompleteDialogue>().btnclickSound = thanks.GetComponent<AudioSource>();
        });
        UnityHost.LoadFirstScene("Level1");
        // One frame runs before the caller taps the button.
        UnityHost.Step();
        return thanks;
    }

    static void CompleteLevel()
    {
        // RunSeconds(1.2f) is ceil(1.2 × 60 − 0.001) = 72 frames, after which the level is
        // expected to have moved on to selectionscene.
        UnityHost.Tap(CompletedLevel());
        UnityHost.RunSeconds(1.2f);
        Assert.Equal("selectionscene", Scene);
    }

    [Fact]
    public void EverySecondDentistLevelCompletionShowsAnInterstitial()
    {
        // sessioncount is static and so carries over from other tests; zeroing it makes the next
        // completion the first of the session.
        AppLovinEventListner.sessioncount = 0;
        SelectionScene.showremoveAds = false;
        AppLovin.MakeInterstitialReady();
        // The first completion shows nothing even though an interstitial is ready.
        CompleteLevel();
        Assert.Empty(AppLovin.Shown);

        GameObject thanks = CompletedLevel();
        UnityHost.Tap(thanks);
        // The button's parent's parent is LevelCompleteDilogue, so the whole dialog must already
        // be hidden on the tapping frame.
        Assert.False(thanks.transform.parent.parent.gameObject.activeSelf);
        Assert.Equal(new[] { "interstitial" }, AppLovin.Shown);
        Assert.True(SelectionScene.showremoveAds);
        // The listener hears the ad close and preloads the next one.
        UnityHost.Step();
        // Counts every PreloadInterstitial request of the run, including the one made after the ad
        // closes.
        Assert.Equal(2, AppLovin.Requests.Count(r => r == "PreloadInterstitial"));
        UnityHost.RunSeconds(1.2f);
        Assert.Equal("selectionscene", Scene);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CompletionsCountWithoutAReadyAdButNotWithAdsRemoved()
    {
        // Phases follow one another: two completions with no ad ready, one with ads removed, and
        // then one more.
        AppLovinEventListner.sessioncount = 0;
        CompleteLevel();
        CompleteLevel();
        Assert.Empty(AppLovin.Shown);

        PlayerPrefs.SetInt("removeads", 1);
        AppLovin.MakeInterstitialReady();
        CompleteLevel();
        Assert.Empty(AppLovin.Shown);

        PlayerPrefs.SetInt("removeads", 0);
        // No MakeInterstitialReady call comes right before this completion; the ad it shows was
        // made ready before the ads-removed completion.
        CompleteLevel();
        Assert.Equal(new[] { "interstitial" }, AppLovin.Shown);
    }

    // The flying game, its bird already inside a cloud.
    static GameObject CrashedFlight()
    {
        // Set by the builder when the scene loads, and it is the same object as game.Fdlog.
        GameObject gameOver = null;
        UnityHost.RegisterScene("FlyB", () =>
        {
            UnityHost.MainCamera();
            Make("AdmobInterstialLoader", Vector3.zero, typeof(AdmobIntersitialLoader));
            GameObject bird = Make("bird", Vector3.zero, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D),
                typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(BridControlScript));
            BridControlScript game = bird.GetComponent<BridControlScript>();
            game.timeleft = 30;
            game.timerText = Make("timer", Vector3.zero, typeof(Text)).GetComponent<Text>();
            game.timerText.text = "30";
            game.count = Make("count", Vector3.zero, typeof(Text)).GetComponent<Text>();
            game.finalScoreText = Make("finalscore", Vector3.zero, typeof(Text)).GetComponent<Text>();
            game.timeticksound = bird.GetComponent<AudioSource>();
            game.bg = Make("bg", Vector3.zero);
            game.finaltext = Make("finaltext", Vector3.zero);
            gameOver = game.Fdlog = Make("Fdlog", Vector3.zero);
            // These three start inactive, so the test can see game over switch Fdlog on.
            foreach (GameObject go in new[] { game.bg, game.finaltext, game.Fdlog })
                go.SetActive(false);
            // The cloud sits at the origin like the bird, so the two overlap from the first frame.
            GameObject cloud = Make("cloud", Vector3.zero, typeof(BoxCollider2D));
            cloud.tag = "Cloud";
            cloud.GetComponent<BoxCollider2D>().isTrigger = true;
        });
        UnityHost.LoadFirstScene("FlyB");
        // No frame is run here; the caller's RunSeconds plays the crash.
        return gameOver;
    }

    [Fact]
    public void MiniGameOverShowsTheAdmobInterstitialUnlessAdsAreRemoved()
    {
        AdmobIntersitialLoader.MakeInterstitialReady();
        // Runs removeads 1 and then 0 against one ready interstitial. InterstitialsShown is read
        // cumulatively, so the expected 1 − removeads gives 0 on the first pass and 1 on the
        // second.
        foreach (int removeads in new[] { 1, 0 })
        {
            PlayerPrefs.SetInt("removeads", removeads);
            GameObject gameOver = CrashedFlight();
            UnityHost.RunSeconds(1.2f);
            Assert.True(gameOver.activeSelf);
            Assert.Equal(1 - removeads, AdmobIntersitialLoader.InterstitialsShown);
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DoctorMenuCachesTheGameStartInterstitialAndShowsItOnPlay()
    {
        GameObject play = null;
        UnityHost.RegisterScene("mainmenu", () =>
        {
            UnityHost.MainCamera();
            play = Make("play-button", Vector3.zero, typeof(BoxCollider2D), typeof(AudioSource), typeof(Play));
        });
        UnityHost.LoadFirstScene("mainmenu");
        UnityHost.Step();
        // One frame after loading, the menu has asked Chartboost to cache the Game Start location,
        // and nothing else.
        Assert.Equal(new[] { "Game Start" }, Chartboost.Requests);

        Chartboost.MakeReady(CBLocation.GameStart);
        UnityHost.Tap(play);
        Assert.Equal(new[] { "Game Start" }, Chartboost.Shown);
        // 0.8 s is 48 frames, after which the play button is expected to have loaded Map.
        UnityHost.RunSeconds(0.8f);
        Assert.Equal("Map", Scene);
    }

    [Fact]
    public void BannerFollowsTheHomeAndBackButtons()
    {
        GameObject home = null, dialog = null;
        UnityHost.RegisterScene("Level2", () =>
        {
            UnityHost.MainCamera();
            dialog = Make("LevelCompleteDilogue", new Vector3(0, 3, 0));
            // The home button sits at (−2, 4), away from the dialog at (0, 3), so the tap lands on
            // the button.
            home = Make("home", new Vector3(-2, 4, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(HombtnScript));
            home.GetComponent<HombtnScript>().Levelname = "selectionscene";
            home.GetComponent<HombtnScript>().showbanner = true;
        });
        UnityHost.LoadFirstScene("Level2");
        UnityHost.Step();
        UnityHost.Tap(home);
        // While the dialog is active the tap neither shows the banner nor leaves Level2, even
        // after 36 frames.
        UnityHost.RunSeconds(0.6f);
        Assert.False(AdmobIntersitialLoader.BannerShown);
        Assert.Equal("Level2", Scene);

        dialog.SetActive(false);
        // With the dialog off, the banner shows on the tap frame, and Levelname is loaded within
        // 0.6 s.
        UnityHost.Tap(home);
        Assert.True(AdmobIntersitialLoader.BannerShown);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("selectionscene", Scene);

        BackToMap back = null;
        UnityHost.RegisterScene("MiniGamesD", () =>
        {
            // MiniGamesD has no camera, because the back button is clicked through ClickButton and
            // not by pointer.
            back = Make("backbtn", Vector3.zero, typeof(BackToMap)).GetComponent<BackToMap>();
            back.stars = Make("stars", Vector3.zero, typeof(Text));
        });
        UnityHost.LoadFirstScene("MiniGamesD");
        UnityHost.Step();
        // ClickButton selects the button and calls BackMap directly. The banner flag, still true
        // from the home tap, is expected to drop at once, and the scene to change one frame later.
        UnityHost.ClickButton(back.gameObject, back.BackMap);
        Assert.False(AdmobIntersitialLoader.BannerShown);
        UnityHost.Step();
        Assert.Equal("mainmenu", Scene);
        Assert.Empty(UnityHost.Errors);
    }

    // A dentist level's replacement-tooth grid with one locked tooth.
    static GameObject LockedTooth(string scene, Type level, string starField)
    {
        GameObject tooth = null;
        UnityHost.RegisterScene(scene, () =>
        {
            UnityHost.MainCamera();
            Make("AppLovinListner", Vector3.zero, typeof(AppLovinEventListner));
            Make("admob-banner_bg", new Vector3(0, 4.5f, 0), typeof(SpriteRenderer));
            // The tooth is a child of teethselbg at (1, 1, 0); the star clone is later checked for
            // at that same point.
            tooth = Child("gridtooth1", Make("teethselbg", new Vector3(1, 1, 0)), typeof(SpriteRenderer), typeof(BoxCollider2D), level);
            Child("lock", tooth, typeof(SpriteRenderer));
            // The level scripts name their star prefab field differently (StarParticle or
            // starparticle), so the field is set by name. GetComponent<MonoBehaviour> finds the
            // level script, the only MonoBehaviour on the tooth.
            level.GetField(starField).SetValue(tooth.GetComponent<MonoBehaviour>(), UnityHost.Prefab("starparticle"));
        });
        UnityHost.LoadFirstScene(scene);
        UnityHost.Step();
        return tooth;
    }

    [Fact]
    public void LockedGridToothOpensAfterARewardedVideo()
    {
        GameObject tooth = LockedTooth("Level1", typeof(Level9), "StarParticle");
        // No video is ready yet, so the tap opens the popup instead of unlocking. Answering Ok
        // leaves the lock sprite on.
        UnityHost.Tap(tooth);
        Assert.Equal("No Video Ad Available.Try Later.", MNPopup.Open.Message);
        MNPopup.Answer("Ok");
        Assert.True(tooth.transform.Find("lock").GetComponent<SpriteRenderer>().enabled);

        // The first entry reuses the Level1 tooth already loaded; the second loads Level4 and
        // builds a new one.
        foreach (Func<GameObject> level in new Func<GameObject>[] { () => tooth, () => LockedTooth("Level4", typeof(Level4), "starparticle") })
        {
            GameObject t = level();
            AppLovin.MakeVideoReady();
            UnityHost.Tap(t);
            Assert.Equal("rewarded", AppLovin.Shown.Last());
            Assert.False(t.transform.Find("lock").GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(new Vector3(1, 1, 0), GameObject.Find("starparticle(Clone)").transform.position);
        }
        // Counts LoadRewardedInterstitial requests over the whole test, across both scenes.
        Assert.Equal(3, AppLovin.Requests.Count(r => r == "LoadRewardedInterstitial"));
        Assert.Empty(UnityHost.Errors);
    }
}
