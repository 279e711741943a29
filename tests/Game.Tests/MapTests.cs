/*
 * Drives the map scene end to end through the host: MapScene registers a builder that assembles
 * the objects the map scripts read, fills their public fields as the Inspector would, then loads
 * and steps the scene. Objects are found by name in the shared at table, which the builder clears
 * on each load, so a reload after a level or mini-game scene returns to Map refreshes every
 * handle. Tests click buttons through UnityHost, advance frames or seconds, and check the
 * PlayerPrefs keys stars, Levels and VanPos along with what is active or enabled. Each test ends
 * by asserting the host logged no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileNativePopups;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The doctor map, "Map": stars and level unlocking, the ambulance, the mini-game stops, levels 6-10.
public class MapTests : GameTest
{
    /// <summary>
    /// Name-to-object table shared by the builder and the assertions; a later Ui call with the same
    /// name replaces the entry, so repeated child names such as "popup", "arrow", "parent" and
    /// "panel" keep only the last one made, and tests reach per-level children with transform.Find
    /// instead.
    /// </summary>
    static readonly Dictionary<string, GameObject> at = new Dictionary<string, GameObject>();
    static readonly Vector3 Pos1 = new Vector3(0.026f, -3.719f, 0);
    /// <summary>
    /// Map buttons in order; each name's index is its slot in LevellockList and LevelList, so "Mg"
    /// sits at index 2 between levels 2 and 3, and the eleven entries match the eleven story and
    /// text sprites.
    /// </summary>
    static readonly string[] Levels = { "1", "2", "Mg", "3", "4", "5", "6", "7", "8", "9", "10" };

    /// <summary>
    /// Makes a named object at the origin, parents it when a parent is given, and records it in at
    /// under that name before returning it.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, params Type[] types)
    {
        GameObject go = Make(name, Vector3.zero, types);
        if (parent != null)
            go.transform.parent = parent.transform;
        return at[name] = go;
    }

    /// <summary>
    /// Sprites named name1 to nameN, e.g. Sprites("story", 11) gives story1 to story11; the first
    /// test expects story1 and text1 when level 1 is offered and opened.
    /// </summary>
    static List<Sprite> Sprites(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => UnityHost.Sprite(name + i)).ToList();
    }

    // A pop-up as the map holds it: root / parent (animated) / panel / button.
    static GameObject Dialog(string name, string button)
    {
        GameObject root = Ui(name, null);
        GameObject parent = Ui("parent", root, typeof(Animator));
        parent.GetComponent<Animator>().enabled = false;
        // The panel is made just before the caller's next Ui call, so at["panel"] names this
        // dialog's panel only until another Dialog call replaces it.
        Ui(button, Ui("panel", parent));
        // The root starts inactive; tests read activeSelf to see the pop-up open or close.
        root.SetActive(false);
        return root;
    }

    // A mini-game stop on the map, wired to the van and the shared stop dialog.
    static void Stop<T>(int n) where T : MonoBehaviour
    {
        // Reads amb, MgDialouge and TBg from at, so MapScene must build those before any Stop
        // call.
        T stop = Ui("MiniGamesEn" + n, null, typeof(Button), typeof(Image), typeof(AudioSource), typeof(T)).GetComponent<T>();
        Dictionary<string, object> fields = new Dictionary<string, object>
        {
            { "amb1", at["amb"] }, { "dialouge", at["MgDialouge"] }, { "bg", at["TBg"] },
            { "arrowButton", Ui("arrow" + n, null, typeof(Image)) },
            { "van1", UnityHost.Sprite("van1") }, { "van2", UnityHost.Sprite("van2") },
        };
        // Each key must name a public instance field of T; otherwise GetField returns null and the
        // SetValue call throws, failing the scene build.
        foreach (KeyValuePair<string, object> f in fields)
            typeof(T).GetField(f.Key).SetValue(stop, f.Value);
    }

    static void MapScene(Vector3? van = null)
    {
        // The builder runs on every load of "Map", so any reload rebuilds the map from the
        // PlayerPrefs current at that moment.
        UnityHost.RegisterScene("Map", () =>
        {
            // Clearing first drops handles from the previous load, so lookups reach only the new
            // objects.
            at.Clear();
            UnityHost.MainCamera();
            Ui("AppLovinListner", null, typeof(AppLovinEventListner));
            LevelManager lm = Ui("levelmanager", null, typeof(AudioSource), typeof(LevelManager)).GetComponent<LevelManager>();
            lm.LevellockList = new List<GameObject>();
            lm.LevelList = new List<GameObject>();
            // Each level gets a locked (Dis) and an open (Ena) button at the same list index;
            // their popup and arrow images start hidden, and tests read them to see which level is
            // offered or newly opened.
            foreach (string l in Levels)
            {
                GameObject locked = Ui(l + "Dis", null, typeof(RectTransform), typeof(Button), typeof(Image));
                Ui("popup", locked, typeof(Image)).GetComponent<Image>().enabled = false;
                lm.LevellockList.Add(locked);
                GameObject open = Ui(l + "Ena", null, typeof(RectTransform), typeof(Button), typeof(Image));
                Ui("arrow", open, typeof(Image)).GetComponent<Image>().enabled = false;
                lm.LevelList.Add(open);
            }
            lm.StoriesList = Sprites("story", 11);
            lm.story = Ui("story", null, typeof(Image));
            lm.starsbg = Ui("starsbg", null);
            Ui("stars", lm.starsbg, typeof(Text));
            lm.popup = Dialog("unlockpopup", "unlockbtn");
            // Must follow the unlockpopup Dialog call: at["panel"] then holds that dialog's panel,
            // so the cost text sits inside the unlock pop-up; after the next Dialog call the entry
            // points elsewhere.
            lm.numberofstars = Ui("cost", at["panel"], typeof(Text)).GetComponent<Text>();
            lm.earmorestarsbg = Dialog("EarnMoreStarblackbg", "earnbtn");
            lm.notenoughstarsbg = Dialog("NotEnooughStarsBg", "videobtn");
            lm.videocompletediag = Ui("videocompletediag", null);
            lm.videocompletediag.SetActive(false);
            MapLevelRaysUnlock rays = Ui("levelunlockrays", null, typeof(MapLevelRaysUnlock)).GetComponent<MapLevelRaysUnlock>();
            // The rays object is its own background; after an unlock the first test expects it
            // active, then no longer found by GameObject.Find three seconds later.
            rays.levelraysbg = rays.gameObject;
            rays.text = Ui("leveltext", rays.gameObject, typeof(Image));
            rays.textList = Sprites("text", 11);
            rays.gameObject.SetActive(false);
            lm.levelunlockrays = rays.gameObject;

            // With no argument the van starts at Pos1; the VanPos test passes other start points
            // to check that they are kept when VanPos is 0.
            Ui("amb", null, typeof(SpriteRenderer)).transform.position = van ?? Pos1;
            LevelUnlocker unlocker = Ui("levelunlocker", null, typeof(LevelUnlocker)).GetComponent<LevelUnlocker>();
            unlocker.amb = unlocker.amb1 = at["amb"];
            unlocker.van1 = UnityHost.Sprite("van1");
            unlocker.van2 = UnityHost.Sprite("van2");
            unlocker.totalstars = Ui("totalstars", null, typeof(Text)).GetComponent<Text>();

            // TBg is made inactive here and later read from at by both the cross button and the
            // Stop calls.
            Ui("TBg", null).SetActive(false);
            GameObject mg = Ui("MgDialouge", null, typeof(Animator), typeof(MgDialougeScript));
            // The animator starts off; opening a stop is expected to switch it on.
            mg.GetComponent<Animator>().enabled = false;
            CrossButtonMap cross = Ui("mgcross", mg, typeof(CrossButtonMap)).GetComponent<CrossButtonMap>();
            cross.dialouge = mg;
            cross.bg = at["TBg"];
            // One play button carries all three play scripts; each test calls the one matching the
            // stop it opened, and each loads its own MiniGamesD scene.
            Ui("mgplay", mg, typeof(MgPlayButtonScript), typeof(MgPlayButtonScript2), typeof(MgPlayButtonScript3));
            mg.SetActive(false);
            Stop<MiniGameDOScritp>(1);
            Stop<MiniGameDOScritp2>(2);
            Stop<MiniGameDOScritp3>(3);

            Ui("movevan", null, typeof(MoveVan)).GetComponent<MoveVan>().van = at["amb"];
            MapStoryDialogue stories = Ui("storydialogue", null, typeof(MapStoryDialogue)).GetComponent<MapStoryDialogue>();
            stories.story = Ui("storypopup", null);
            stories.storybg = Ui("storybg", stories.story, typeof(Image));
            stories.storiessprtList = Sprites("levelstory", 5);
            stories.story.SetActive(false);
        });
        UnityHost.LoadFirstScene("Map");
        // One Step runs before any test reads the star text or the buttons.
        UnityHost.Step();
    }

    static LevelManager Manager { get { return at["levelmanager"].GetComponent<LevelManager>(); } }

    static string Stars { get { return at["stars"].GetComponent<Text>().text; } }

    /// <summary>
    /// Reads the Button's enabled flag, not activeSelf: an open stop dialog turns buttons off
    /// without hiding them.
    /// </summary>
    static bool Enabled(string name) { return at[name].GetComponent<Button>().enabled; }

    /// <summary>
    /// Fresh prefs give 5 stars: unlocking level 1 costs 1 (5 to 4, Levels 1), and after doctor
    /// level 1 ends, level 2 costs 2 (4 to 2, Levels 2).
    /// </summary>
    [Fact]
    public void StarsPayForTheNextLevelAndTheRaysShowIt()
    {
        MapScene();
        Assert.Equal("5", Stars);
        Assert.True(at["1Dis"].transform.Find("popup").GetComponent<Image>().enabled);
        // Level 2 is offered only after level 1 opens, so this click leaves the pop-up closed.
        UnityHost.ClickButton(at["2Dis"], Manager.ShowPopup);
        Assert.False(at["unlockpopup"].activeSelf);

        UnityHost.ClickButton(at["1Dis"], Manager.ShowPopup);
        Assert.True(at["unlockpopup"].activeSelf);
        Assert.Equal("1", at["cost"].GetComponent<Text>().text);
        Assert.Equal("story1", at["story"].GetComponent<Image>().sprite.name);

        UnityHost.ClickButton(at["unlockbtn"], Manager.UnlockLevel);
        Assert.Equal(4, PlayerPrefs.GetInt("stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
        Assert.Equal("4", Stars);
        Assert.False(at["1Dis"].activeSelf);
        Assert.True(at["1Ena"].transform.Find("arrow").GetComponent<Image>().enabled);
        Assert.True(at["levelunlockrays"].activeSelf);
        // The rays pick their text sprite one Step after appearing: text1 for level 1.
        UnityHost.Step();
        Assert.Equal("text1", at["leveltext"].GetComponent<Image>().sprite.name);
        UnityHost.RunSeconds(0.5f);
        Assert.False(at["unlockpopup"].activeSelf);
        UnityHost.RunSeconds(3f);
        Assert.Null(GameObject.Find("levelunlockrays"));

        // Doctor level 1 ends (its germ bar full) and goes back to the map: the next level is offered.
        UnityHost.RegisterScene("doctor1", () =>
        {
            UnityHost.MainCamera();
            // A full bar (fillAmount 1) ends the level; within five seconds the scene returns to
            // Map and the builder runs again, so at holds the new map objects.
            UnlockerLevel2 end = Ui("germ bar", null, typeof(UnlockerLevel2)).GetComponent<UnlockerLevel2>();
            end.Front = Ui("germ bar front", null, typeof(Image)).GetComponent<Image>();
            end.Front.fillAmount = 1;
            // One object fills all four fields the ending script reads.
            end.snd = end.sdLip = end.smLip = end.homeButton = Ui("lips", null);
        });
        SceneManager.LoadScene("doctor1");
        UnityHost.RunSeconds(5);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.True(at["2Dis"].transform.Find("popup").GetComponent<Image>().enabled);
        UnityHost.ClickButton(at["2Dis"], Manager.ShowPopup);
        UnityHost.ClickButton(at["unlockbtn"], Manager.UnlockLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal("2", Stars);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void VanStandsWhereVanPosSays()
    {
        // VanPos 3 is expected to put the van at (1.05, -1.58), mirrored with x scale -1 and the
        // van1 sprite, with VanPos left at 3.
        PlayerPrefs.SetInt("VanPos", 3);
        MapScene();
        GameObject van = at["amb"];
        Assert.Equal(new Vector3(1.05f, -1.58f, 0), van.transform.position);
        Assert.Equal(-1f, van.transform.localScale.x);
        Assert.Equal("van1", van.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("VanPos"));
        Assert.Equal("5", at["totalstars"].GetComponent<Text>().text);

        // Only a saved 3 moves a van from the points beside level 3.
        foreach (Vector3 place in new[] { new Vector3(-0.57f, -0.69f, 0), new Vector3(0.82f, -3.28f, 0) })
        {
            PlayerPrefs.SetInt("VanPos", 0);
            MapScene(place);
            Assert.Equal(place, at["amb"].transform.position);
            Assert.Equal(0, PlayerPrefs.GetInt("VanPos"));
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MiniGameStopsOpenTheirDialogAndPlayLoadsTheirMenu()
    {
        // Stop 1 is expected to move the van to (1.09, -2.69) and save VanPos 13; stop 3 later
        // saves 17 at (0.28, -0.65).
        MapScene();
        UnityHost.ClickButton(at["MiniGamesEn1"], at["MiniGamesEn1"].GetComponent<MiniGameDOScritp>().MGameDOpen);
        Assert.Equal(new Vector3(1.09f, -2.69f, 0), at["amb"].transform.position);
        Assert.Equal(13, PlayerPrefs.GetInt("VanPos"));
        Assert.True(at["MgDialouge"].activeSelf && at["TBg"].activeSelf);
        Assert.True(at["MgDialouge"].GetComponent<Animator>().enabled);
        // While the dialog is open, the level 1, Mg and level 5 buttons and the stop itself are
        // off; the cross turns them back on.
        Assert.False(Enabled("1Ena") || Enabled("MgEna") || Enabled("5Ena") || Enabled("MiniGamesEn1"));

        UnityHost.ClickButton(at["mgcross"], at["mgcross"].GetComponent<CrossButtonMap>().dialougeClose);
        Assert.True(Enabled("1Ena") && Enabled("MgEna") && Enabled("5Ena") && Enabled("MiniGamesEn1"));
        Assert.False(at["MgDialouge"].activeSelf || at["TBg"].activeSelf);
        UnityHost.ClickButton(at["mgplay"], at["mgplay"].GetComponent<MgPlayButtonScript>().PlayMGame);
        UnityHost.Step();
        Assert.Equal("MiniGamesD", SceneManager.GetActiveScene().name);

        // Back on the map the van is at the stop it left from (J26); stop 2 leads to MiniGamesD2.
        MapScene();
        Assert.Equal(new Vector3(1.09f, -2.69f, 0), at["amb"].transform.position);
        UnityHost.ClickButton(at["MiniGamesEn2"], at["MiniGamesEn2"].GetComponent<MiniGameDOScritp2>().MGameDOpen);
        // mapCount is static, so it keeps its value across scene loads; opening stop 2 is expected
        // to set it to 2.
        Assert.Equal(2, MiniGameDOScritp.mapCount);
        Assert.True(at["MgDialouge"].activeSelf);
        UnityHost.ClickButton(at["mgplay"], at["mgplay"].GetComponent<MgPlayButtonScript2>().PlayMGame);
        Assert.False(at["MgDialouge"].activeSelf || at["TBg"].activeSelf);
        UnityHost.Step();
        Assert.Equal("MiniGamesD2", SceneManager.GetActiveScene().name);

        // Winning that mini-game marks stop 2 finished: the map hides it. The van is back at level 2.
        UnityHost.RegisterScene("Fruits2", () => Make("rays", Vector3.zero, typeof(RotateRays2)));
        UnityHost.LoadFirstScene("Fruits2");
        UnityHost.Step();
        // Set before MapScene so the rebuilt map reads it.
        PlayerPrefs.SetInt("VanPos", 2);
        MapScene();
        // A finished stop has its button off and its image and arrow hidden, while stop 3 stays
        // clickable.
        Assert.False(Enabled("MiniGamesEn2") || at["MiniGamesEn2"].GetComponent<Image>().enabled || at["arrow2"].GetComponent<Image>().enabled);
        Assert.True(Enabled("MiniGamesEn3"));
        UnityHost.ClickButton(at["MiniGamesEn3"], at["MiniGamesEn3"].GetComponent<MiniGameDOScritp3>().MGameDOpen);
        Assert.Equal(new Vector3(0.28f, -0.65f, 0), at["amb"].transform.position);
        Assert.Equal(17, PlayerPrefs.GetInt("VanPos"));
        UnityHost.ClickButton(at["mgplay"], at["mgplay"].GetComponent<MgPlayButtonScript3>().PlayMGame);
        UnityHost.Step();
        Assert.Equal("MiniGamesD3", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void LevelButtonMovesTheVanAndFadesToItsLevel()
    {
        MapScene();
        // Level 10's button is expected to open the story pop-up showing levelstory5, the last of
        // the five story sprites.
        UnityHost.ClickButton(at["10Ena"], at["storydialogue"].GetComponent<MapStoryDialogue>().ShowStoryDiglogue);
        Assert.True(at["storypopup"].activeSelf);
        Assert.Equal("levelstory5", at["storybg"].GetComponent<Image>().sprite.name);
        UnityHost.ClickButton(at["storypopup"], at["storydialogue"].GetComponent<MapStoryDialogue>().CloseStoryDilague);
        Assert.False(at["storypopup"].activeSelf);

        // uGUI buttons sit at screen points: (450, 675) is world (1.67, 2.5) on a 600x900 screen.
        at["8Ena"].transform.position = new Vector3(450, 675, 0);
        // The van is expected half a unit left of and below the button's world point: (1.6667 -
        // 0.5, 2.5 - 0.5) gives (1.1667, 2), checked to three decimal places.
        UnityHost.ClickButton(at["8Ena"], at["movevan"].GetComponent<MoveVan>().onLevelClicked);
        Vector3 van = at["amb"].transform.position;
        Assert.Equal(1.1667f, van.x, 3);
        Assert.Equal(2f, van.y, 3);
        // After 0.6 seconds the fade has ended and level8 is the active scene.
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("level8", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }

    // J50 on the map: not enough stars, no video, then a watched video pays two stars.
    [Fact]
    public void RewardedVideoGivesTwoStarsWhenTooFewForALevel()
    {
        // One star with level 1 open is too few for level 2, which costs 2; the video should add 2
        // to make 3, and the later unlock leaves 1.
        PlayerPrefs.SetInt("stars", 1);
        PlayerPrefs.SetInt("Levels", 1);
        MapScene();
        UnityHost.ClickButton(at["2Dis"], Manager.ShowPopup);
        UnityHost.ClickButton(at["unlockbtn"], Manager.UnlockLevel);
        Assert.True(at["NotEnooughStarsBg"].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));

        // With no video ready, the ad button opens a native pop-up; answering Ok and waiting half
        // a second closes the not-enough-stars dialog.
        UnityHost.ClickButton(at["videobtn"], Manager.ShowVideoAd);
        Assert.Equal("No Video Ad Available.Try Later.", MNPopup.Open.Message);
        MNPopup.Answer("Ok");
        UnityHost.RunSeconds(0.5f);
        Assert.False(at["NotEnooughStarsBg"].activeSelf);

        AppLovin.MakeVideoReady();
        UnityHost.ClickButton(at["2Dis"], Manager.ShowPopup);
        UnityHost.ClickButton(at["unlockbtn"], Manager.UnlockLevel);
        UnityHost.ClickButton(at["videobtn"], Manager.ShowVideoAd);
        UnityHost.Step();
        // Only the rewarded video is shown, and by this point the test expects two
        // LoadRewardedInterstitial requests in all.
        Assert.Equal(new[] { "rewarded" }, AppLovin.Shown);
        Assert.Equal(3, PlayerPrefs.GetInt("stars"));
        Assert.Equal("3", Stars);
        Assert.True(at["videocompletediag"].activeSelf);
        Assert.Equal(2, AppLovin.Requests.Count(r => r == "LoadRewardedInterstitial"));
        UnityHost.RunSeconds(0.5f);
        Assert.False(at["NotEnooughStarsBg"].activeSelf);

        UnityHost.ClickButton(at["2Dis"], Manager.ShowPopup);
        UnityHost.ClickButton(at["unlockbtn"], Manager.UnlockLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal("1", Stars);
        Assert.Empty(UnityHost.Errors);
    }
}
