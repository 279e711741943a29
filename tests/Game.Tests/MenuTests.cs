/*
 * Drives the game's menu, patient-selection and level scenes through a simulated Unity host. Each
 * test registers scene builders that create named objects with the game's components, loads a
 * first scene, then steps frames, taps objects and answers native popups. It then checks the
 * active scene, transforms, saved preferences and the recorded analytics, ad, store and URL calls.
 * Builders run when their scene loads, so locals they assign are set only after LoadFirstScene.
 * DentistMenu registers and loads Main, while Selection and Levels only register, so a test
 * registers every scene it will reach before the tap that leads there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileNativePopups;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Unity gives euler z in the range 0 to 360, so a small negative tilt reads near 360. Folding
    /// values above 180 turns 357 into -3, which lets the wiggle test look for a negative minimum
    /// and a final zero.
    /// </summary>
    static float SignedZ(Transform t)
    {
        float z = t.eulerAngles.z;
        return z > 180f ? z - 360f : z;
    }

    // The dentist main menu, "Main".
    static void DentistMenu(params string[] buttons)
    {
        // Buttons are stacked down from y=3 in steps of 1.5 (3, 1.5, 0, -1.5 for four names), so
        // each has its own position to tap. Each carries the same MainMenu component, and the
        // tests expect what a tap does to depend on the object's name.
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
            Make("IAB", Vector3.zero, typeof(InappManager));
            for (int i = 0; i < buttons.Length; i++)
                Make(buttons[i], new Vector3(0, 3 - 1.5f * i, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(MainMenu));
        });
        // The single step after loading lets the new scene run a frame before any tap or
        // assertion.
        UnityHost.LoadFirstScene("Main");
        UnityHost.Step();
    }

    [Fact]
    public void DentistMenuPlayFadesToSelectionAndMiniGamesLoads()
    {
        DentistMenu("play-button", "mini-games-button");

        UnityHost.Tap(GameObject.Find("play-button"));
        // The play tap shows the banner at once, but the fade keeps Main active at first. After
        // 0.6 s the selection scene is active, and after another 0.6 s the AutoFade object has
        // been removed.
        Assert.True(AdmobIntersitialLoader.BannerShown);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("selectionscene", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.6f);
        Assert.Null(GameObject.Find("AutoFade"));

        // Main is rebuilt because the first tap left the selection scene active. The mini-games
        // tap loads MiniGamesD within the same call, with no fade, and logs exactly one analytics
        // event.
        DentistMenu("play-button", "mini-games-button");
        UnityHost.Tap(GameObject.Find("mini-games-button"));
        Assert.Equal("MiniGamesD", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "MM_MiniGames_Btn" }, Firebase.Analytics.FirebaseAnalytics.Events);
    }

    [Fact]
    public void SoundButtonsMuteAndUnmuteAndSwap()
    {
        // Both buttons sit at the same spot with only one active. Each one's component holds the
        // other object, which is how a tap hides itself and shows its partner.
        GameObject soundOn = null, soundOff = null;
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
            soundOn = Make("sound on", new Vector3(-2, 4, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(VolumeOff));
            soundOff = Make("sound off", new Vector3(-2, 4, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(VolumeOn));
            soundOn.GetComponent<VolumeOff>().volumeOff = soundOff;
            soundOff.GetComponent<VolumeOn>().volumeOn = soundOn;
            soundOff.SetActive(false);
        });
        UnityHost.LoadFirstScene("Main");
        UnityHost.Step();

        // Tapping the on button mutes to 0 and swaps; tapping the off button restores 1, swaps
        // back and plays the off button's own AudioSource. Event names follow the tapped object,
        // not its component: "sound on", which carries VolumeOff, logs MM_VolumeOn_Btn first.
        UnityHost.Tap(soundOn);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(soundOn.activeSelf);
        Assert.True(soundOff.activeSelf);

        UnityHost.Tap(soundOff);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(soundOn.activeSelf);
        Assert.False(soundOff.activeSelf);
        Assert.True(soundOff.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "MM_VolumeOn_Btn", "MM_VolumeOff_Btn" }, Firebase.Analytics.FirebaseAnalytics.Events);
    }

    [Fact]
    public void PhoneIconWigglesAndComesBackStraight()
    {
        GameObject phone = null;
        UnityHost.RegisterScene("mainmenu", () =>
        {
            UnityHost.MainCamera();
            // RotatePhone moves the icon with no tap. The loop records 480 frames, eight seconds
            // at the 60 frames per second the bounds below assume.
            phone = Make("phone_btn", new Vector3(2, 3, 0), typeof(RotatePhone));
        });
        UnityHost.LoadFirstScene("mainmenu");

        List<float> angles = new List<float>();
        for (int i = 0; i < 60 * 8; i++)
        {
            UnityHost.Step();
            angles.Add(SignedZ(phone.transform));
        }

        // The first wiggle comes 4 to 7 seconds in, tilts both ways and ends straight within a second.
        int start = angles.FindIndex(a => Math.Abs(a) > 0.001f);
        // The window is 238 to 420 frames: four to seven seconds at 60 per second, with two frames
        // of slack at the low end.
        Assert.InRange(start, 60 * 4 - 2, 60 * 7);
        // Sixty samples from the first tilt cover one second. Both extremes must reach 2.5
        // degrees, capped just over 3, and the last sample must equal 0 to two decimal places.
        List<float> wiggle = angles.Skip(start).Take(60).ToList();
        Assert.InRange(wiggle.Max(), 2.5f, 3.01f);
        Assert.InRange(wiggle.Min(), -3.01f, -2.5f);
        Assert.Equal(0f, wiggle.Last(), 2);
    }

    /// <summary>
    /// Product id checked against the purchases BillingStore records, and passed to MarkOwned to
    /// act as an earlier purchase.
    /// </summary>
    const string RemoveAds = "com.quarinia.crazychildrendentist.removeads";
    /// <summary>
    /// Order matters: a patient's index plus one is the patient number checked in the level scenes,
    /// and the test expects numbers 4 and 5 to bring the christmas background.
    /// </summary>
    static readonly string[] Patients = new[] { "girl white 1", "boy white 1", "girl black 1", "snowman", "santa" }.Select(p => "activity selection_" + p).ToArray();
    /// <summary>
    /// A popup's index plus one is the level it opens, so "toothbrush_icon" at index 2 leads to
    /// Level3.
    /// </summary>
    static readonly string[] Popups = { "soccer ball hit_icon", "lots of candies_icon", "toothbrush_icon", "fell down_icon", "braces fix_icon" };

    // An object showing a placeholder sprite, its box fitted to it.
    static GameObject Shown(string name, Vector3 position, float w, float h, params Type[] components)
    {
        GameObject go = Make(name, position, typeof(SpriteRenderer));
        go.GetComponent<SpriteRenderer>().sprite = UnityHost.Sprite(name, w, h);
        // Components are added after the sprite is set, so a collider added here finds the sprite
        // already in place.
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    // "selectionscene": patients and pop-ups off screen, spawn points, banner, store, hidden remove-ads button.
    static void Selection()
    {
        UnityHost.RegisterScene("selectionscene", () =>
        {
            UnityHost.MainCamera();
            Shown("admob-banner_bg", new Vector3(0, 4.6f, 0), 6, 0.8f);
            Make("IAB", Vector3.zero, typeof(InappManager));
            SelectionScene manager = Make("charactermanager", Vector3.zero, typeof(SelectionScene)).GetComponent<SelectionScene>();
            // The remove-ads button starts hidden at y=-5.37 with its close button as a child. The
            // remove-ads test expects it to slide to -4.37 and, once closed, back to -5.37.
            manager.removeAdsbtn = Shown("activity selection_remove ads_button", new Vector3(0, -5.37f, 0), 3, 1, typeof(BoxCollider2D), typeof(AudioSource), typeof(RemoveAdsSelection));
            Shown("activity selection_close_button", new Vector3(1.3f, -5.07f, -1), 0.4f, 0.4f, typeof(BoxCollider2D), typeof(AudioSource), typeof(RemoveAdsSelection)).transform.parent = manager.removeAdsbtn.transform;
            manager.removeAdsbtn.SetActive(false);
            manager.charactersArr = new List<GameObject>();
            manager.PopupsArr = new List<GameObject>();
            // Only three spawn points exist, and the patient test expects two patients placed on
            // them.
            manager.SpawnPointsArr = new List<Vector2> { new Vector2(-1.5f, 1.5f), new Vector2(1.5f, -0.5f), new Vector2(-1, -2.5f) };
            for (int i = 0; i < 5; i++)
            {
                // Patients start at x = 20, 23 and so on up to 32, and popups at x=-20 with zero
                // scale, all away from the spawn points until SelectionScene places them.
                GameObject patient = Shown(Patients[i], new Vector3(20 + 3 * i, 0, 0), 2, 3, typeof(BoxCollider2D), typeof(AudioSource), typeof(SelectionScene));
                // The eyes object is parented first, making it child 0; the patient test expects
                // the attached popup as child 1.
                Make("eyes", patient.transform.position).transform.parent = patient.transform;
                GameObject popup = Shown(Popups[i], new Vector3(-20, 0, 0), 1, 1, typeof(BoxCollider2D), typeof(Popupanimation));
                // Zero scale keeps each popup invisible; the patient test expects it at full scale
                // about 1.3 s after load.
                popup.transform.localScale = Vector3.zero;
                manager.charactersArr.Add(patient);
                manager.PopupsArr.Add(popup);
            }
        });
    }

    // "Level1".."Level5": banner, background, the five patients hidden until Character shows one.
    static void Levels()
    {
        // Every level gets the same builder, so whichever level a popup opens has a Character
        // ready to show the chosen patient.
        for (int n = 1; n <= 5; n++)
            UnityHost.RegisterScene("Level" + n, () =>
            {
                UnityHost.MainCamera();
                Shown("admob-banner_bg", new Vector3(0, 4.6f, 0), 6, 0.8f);
                Make("tools", Vector3.zero, typeof(CollidersManager));
                Character character = Make("characters", Vector3.zero, typeof(Character)).GetComponent<Character>();
                character.bg = Shown("bg", Vector3.zero, 7, 10);
                // The sprite is named "christmas", the name the patient test compares to tell the
                // christmas background from the plain bg sprite.
                character.christmasbackgroundsprite = UnityHost.Sprite("christmas");
                character.characterArr = new List<GameObject>();
                character.eyecloseArr = new List<GameObject>();
                for (int i = 1; i <= 5; i++)
                {
                    character.characterArr.Add(Shown("patient" + i, Vector3.zero, 2, 3));
                    character.eyecloseArr.Add(Shown("eyes closed" + i, Vector3.zero, 1, 0.3f));
                }
                // Every patient and closed-eyes renderer starts disabled, so the test can check
                // that only the chosen patient's renderer is turned on.
                foreach (GameObject part in character.characterArr.Concat(character.eyecloseArr))
                    part.GetComponent<SpriteRenderer>().enabled = false;
            });
    }

    /// <summary>
    /// Looks the banner up by name in the loaded scene; the remove-ads tests expect its renderer
    /// off once the key is saved.
    /// </summary>
    static bool BannerShown() { return GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled; }

    [Fact]
    public void BootstrapKeepsOneSoundManagerAcrossLoads()
    {
        GameObject first = null, copy = null;
        UnityHost.RegisterScene("splash", () =>
        {
            UnityHost.MainCamera();
            Make("splash", Vector3.zero, typeof(SplashScenene));
            first = Make("ManageSound", Vector3.zero, typeof(ManageSound));
        });
        // Main builds a second ManageSound so the test can check that only the one from splash
        // remains after the load.
        UnityHost.RegisterScene("Main", () => copy = Make("ManageSound", Vector3.zero, typeof(ManageSound)));
        UnityHost.LoadFirstScene("splash");

        // Three steps are enough for the splash to load Main, set the frame rate to 60 and create
        // DOTween's object.
        UnityHost.Step(3);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(GameObject.Find("[DOTween]"));
        // These use Unity's overloaded equality. A destroyed object compares equal to null, so
        // copy == null holds once the Main duplicate is destroyed, while first survived the scene
        // change.
        Assert.True(first != null);
        Assert.True(copy == null);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DoctorMenuPopsInPlayFadesToMapMiniGamesLoads()
    {
        GameObject play = null, games = null;
        UnityHost.RegisterScene("mainmenu", () =>
        {
            UnityHost.MainCamera();
            play = Make("play-button", new Vector3(0, 1, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(MenuScene), typeof(Play));
            games = Make("mini-games-button", new Vector3(0, -1, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(MenuScene), typeof(MiniGamesMain));
            Make("buttons", Vector3.zero, typeof(SequenceArr)).GetComponent<SequenceArr>().SequenceList = new List<GameObject> { play, games };
        });
        UnityHost.LoadFirstScene("mainmenu");
        UnityHost.Step();
        // Loading the menu caches one Game Start interstitial and starts the buttons at zero scale
        // for the pop-in.
        Assert.Equal(new[] { "Game Start" }, ChartboostSDK.Chartboost.Requests);
        Assert.Equal(Vector3.zero, play.transform.localScale);

        // The buttons pop in half a second apart, each with its sound.
        UnityHost.RunSeconds(0.9f);
        Assert.Equal(Vector3.one, play.transform.localScale);
        Assert.True(play.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Vector3.zero, games.transform.localScale);
        UnityHost.RunSeconds(0.5f);
        Assert.Equal(Vector3.one, games.transform.localScale);

        // MakeReady makes the cached ad available, so the tap shows it. The count is set to 3 to
        // see the tap reset it to 0.
        ChartboostSDK.Chartboost.MakeReady(ChartboostSDK.CBLocation.GameStart);
        AddMap.count = 3;
        UnityHost.Tap(play);
        Assert.Equal(new[] { "MM_Play_btn" }, FlurryAnalyticsManager.getInstance().Screens);
        Assert.Equal(new[] { "Game Start" }, ChartboostSDK.Chartboost.Shown);
        Assert.Equal(0, AddMap.count);
        // The tap turns the play collider off, and the change to Map comes between 0.6 and 0.8 s
        // later.
        Assert.False(play.GetComponent<BoxCollider2D>().enabled);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.2f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);

        // Reloading and waiting 1.5 s lets both buttons finish popping in before the mini-games
        // tap. That tap loads MiniGamesD at once and sets BackToMap.flagmainscene.
        UnityHost.LoadFirstScene("mainmenu");
        UnityHost.RunSeconds(1.5f);
        UnityHost.Tap(games);
        Assert.Equal("MiniGamesD", SceneManager.GetActiveScene().name);
        Assert.True(BackToMap.flagmainscene);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CrossPromotionIconsOpenTheirOwnStorePages()
    {
        // Four icons in the dentist menu, then three cross-promotion buttons and the phone button
        // in mainmenu, give eight URLs in tap order.
        string[] icons = { "kitty_icon", "sweet baby 2_icon", "zoo coloring_icon", "kiddoctor2" };
        DentistMenu(icons);
        foreach (string icon in icons)
            UnityHost.Tap(GameObject.Find(icon));

        UnityHost.RegisterScene("mainmenu", () =>
        {
            UnityHost.MainCamera();
            for (int i = 2; i <= 4; i++)
                Make("crossprombtn" + i, new Vector3(-2 + i, 3, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(Play));
            Make("phone_btn", new Vector3(0, -3, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(UrlManage));
        });
        UnityHost.LoadFirstScene("mainmenu");
        UnityHost.Step();
        foreach (string icon in new[] { "crossprombtn2", "crossprombtn3", "crossprombtn4", "phone_btn" })
            UnityHost.Tap(GameObject.Find(icon));

        // Each opened URL is matched by substring to the page expected at the same position.
        string[] pages = { "Kitty", "sweet.baby", "zoo", "doctor", "daycare2", "Kitty", "zoo", "developer" };
        Assert.Equal(pages.Length, UnityHost.OpenedUrls.Count);
        for (int i = 0; i < pages.Length; i++)
            Assert.Contains(pages[i], UnityHost.OpenedUrls[i]);
        // Only the three crossprombtn taps add Flurry screens, in tap order.
        Assert.Equal(new[] { "CrossProm_MM_SweetBabyDayCare2", "CrossProm_MM_KittyMeowLove", "CrossProm_MM_ZooColoringPages" }, FlurryAnalyticsManager.getInstance().Screens);
    }

    [Fact]
    public void RateAnswerSavesAndOpensStoreOtherAnswerChangesNothing()
    {
        RateManager prompt = null;
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
            Make("rate us", new Vector3(0, 3, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(MainMenu));
            Make("ratebtn", new Vector3(0, 0, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(UrlScript));
            prompt = Make("rate", new Vector3(0, -3, 0), typeof(RateManager)).GetComponent<RateManager>();
        });
        UnityHost.LoadFirstScene("Main");
        UnityHost.Step();
        Assert.Null(MNPopup.Open);

        // The rate us button opens the store page directly, with no popup.
        UnityHost.Tap(GameObject.Find("rate us"));
        Assert.Single(UnityHost.OpenedUrls);
        Assert.Equal(new[] { "MM_RateUs_Btn" }, Firebase.Analytics.FirebaseAnalytics.Events);

        // Three minutes in the prompt comes; "later" keeps nothing and the next one waits.
        UnityHost.RunSeconds(181);
        // ClickButton runs ShowRatusDialouge as a button handler on the prompt object; at 181 s it
        // opens a popup with two answers.
        UnityHost.ClickButton(prompt.gameObject, prompt.ShowRatusDialouge);
        Assert.Equal(new[] { "RATE", "REMIND ME LATER" }, MNPopup.Open.Buttons);
        MNPopup.Answer("REMIND ME LATER");
        // A second call right after REMIND ME LATER opens nothing, the key stays empty and no URL
        // is opened.
        UnityHost.ClickButton(prompt.gameObject, prompt.ShowRatusDialouge);
        Assert.Null(MNPopup.Open);
        Assert.Equal("", PlayerPrefs.GetString("RatedkidDentist"));
        Assert.Single(UnityHost.OpenedUrls);

        // The ratebtn tap opens the same popup; answering RATE saves "yes" and opens the store
        // once more.
        UnityHost.Tap(GameObject.Find("ratebtn"));
        MNPopup.Answer("RATE");
        Assert.Equal("yes", PlayerPrefs.GetString("RatedkidDentist"));
        Assert.Equal(2, UnityHost.OpenedUrls.Count);
        // Once the key is saved, no prompt opens even after another full interval.
        UnityHost.RunSeconds(181);
        UnityHost.ClickButton(prompt.gameObject, prompt.ShowRatusDialouge);
        Assert.Null(MNPopup.Open);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void RemoveAdsBuyStaysUnpaidRestoreOfOwnedSetsTheKey()
    {
        // Selection is registered before the menu because the play tap later leads to
        // selectionscene.
        Selection();
        DentistMenu("main menu_remove ads button", "play-button");
        GameObject button = GameObject.Find("main menu_remove ads button");
        UnityHost.Tap(button);
        Assert.Equal(new[] { "BUY", "CANCEL", "RESTORE" }, MNPopup.Open.Buttons);
        // BUY records a purchase request for the product. Neither it nor a RESTORE of a product
        // the store has not marked owned sets removeads.
        MNPopup.Answer("BUY");
        Assert.Equal(new[] { RemoveAds }, BillingStore.Purchases);
        UnityHost.Tap(button);
        MNPopup.Answer("RESTORE");
        Assert.Equal(0, PlayerPrefs.GetInt("removeads"));

        // After an interstitial the selection scene slides in its own remove-ads button.
        SelectionScene.showremoveAds = true;
        UnityHost.Tap(GameObject.Find("play-button"));
        UnityHost.RunSeconds(1);
        GameObject slide = GameObject.Find("activity selection_remove ads_button");
        Assert.Equal(-4.37f, slide.transform.position.y, 3);
        // Marking the product owned before RESTORE is what makes the key 1.
        BillingStore.MarkOwned(RemoveAds);
        UnityHost.Tap(slide);
        MNPopup.Answer("RESTORE");
        Assert.Equal(1, PlayerPrefs.GetInt("removeads"));
        // Its close button slides it out for good; the slide-in does not bring it back.
        UnityHost.Tap(GameObject.Find("activity selection_close_button"));
        UnityHost.RunSeconds(0.3f);
        Assert.Equal(-5.37f, slide.transform.position.y, 3);
        UnityHost.RunSeconds(1);
        Assert.Equal(-5.37f, slide.transform.position.y, 3);
        // Two menu taps and one selection tap log events; the close button logs none.
        Assert.Equal(new[] { "MM_RemoveAds_Btn", "MM_RemoveAds_Btn", "ActivitySlctScn_RemoveAds_Btn" }, Firebase.Analytics.FirebaseAnalytics.Events);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void RestoredRemoveAdsHidesTheBannerInSelectionAndLevel()
    {
        Selection();
        Levels();
        DentistMenu("main menu_remove ads button", "play-button");
        // The product is marked owned before RESTORE, so the key is set before play leads on to
        // the selection scene and a level.
        BillingStore.MarkOwned(RemoveAds);
        UnityHost.Tap(GameObject.Find("main menu_remove ads button"));
        MNPopup.Answer("RESTORE");

        UnityHost.Tap(GameObject.Find("play-button"));
        UnityHost.RunSeconds(1.5f);
        Assert.False(BannerShown());
        // PopupsSelArr[0] is the first popup SelectionScene put on show. Only the Level prefix is
        // checked, since the level opened follows whichever popup was picked.
        UnityHost.Tap(GameObject.Find("charactermanager").GetComponent<SelectionScene>().PopupsSelArr[0]);
        UnityHost.RunSeconds(1);
        Assert.StartsWith("Level", SceneManager.GetActiveScene().name);
        Assert.False(BannerShown());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PatientSelectionShowsTwoPatientsAndTheTappedPopupOpensItsLevel()
    {
        Selection();
        Levels();
        UnityHost.LoadFirstScene("selectionscene");
        UnityHost.Step();
        SelectionScene manager = GameObject.Find("charactermanager").GetComponent<SelectionScene>();
        List<GameObject> shown = manager.characterSelArr;
        // Exactly two distinct patients are shown, each on one of the three spawn points.
        Assert.Equal(2, shown.Distinct().Count());
        Assert.True(BannerShown());
        foreach (GameObject patient in shown)
        {
            // The cast to Vector2 drops z, so only the placement on the spawn point is compared.
            Assert.Contains((Vector2)patient.transform.position, manager.SpawnPointsArr.Take(3));
            Assert.Contains(patient.transform.GetChild(1).gameObject, manager.PopupsArr);
        }
        // Child 1 is the popup, child 0 being the eyes made in Selection.
        GameObject popup = shown[1].transform.GetChild(1).gameObject;
        Assert.Equal(Vector3.zero, popup.transform.localScale);
        UnityHost.RunSeconds(1.3f);
        Assert.Equal(Vector3.one, popup.transform.localScale);

        UnityHost.Tap(popup);
        UnityHost.RunSeconds(1);
        // The level follows the popup, and the patient shown in it follows shown[1]. For example,
        // the snowman at index 3 makes chosen 4, so patient4 is the only renderer on and the
        // background is the christmas sprite.
        Assert.Equal("Level" + (Array.IndexOf(Popups, popup.name) + 1), SceneManager.GetActiveScene().name);
        int chosen = Array.IndexOf(Patients, shown[1].name) + 1;
        for (int i = 1; i <= 5; i++)
            Assert.Equal(i == chosen, GameObject.Find("patient" + i).GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(chosen >= 4, GameObject.Find("bg").GetComponent<SpriteRenderer>().sprite.name == "christmas");
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DeletePrefClearsSavedProgress()
    {
        // Two saved values are set first so the reset has something to clear.
        PlayerPrefs.SetInt("stars", 12);
        PlayerPrefs.SetString("RatedkidDentist", "yes");
        UnityHost.RegisterScene("Main", () => Make("reset", Vector3.zero, typeof(DeletePref)));
        UnityHost.LoadFirstScene("Main");
        UnityHost.Step();
        // Reading with a default of 5 returns 5 only when the key no longer exists; otherwise the
        // saved 12 would come back.
        Assert.Equal(5, PlayerPrefs.GetInt("stars", 5));
        Assert.Equal("", PlayerPrefs.GetString("RatedkidDentist"));
    }
}
