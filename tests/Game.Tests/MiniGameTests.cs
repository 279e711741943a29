/*
 * Plays each mini game scene through a hosted Unity loop. Each test registers a builder that
 * assembles the objects and scripts a game expects, then loads that scene. It then feeds pointer,
 * button and key input frame by frame and asserts on the scene's state, on the saved "stars" count
 * and on the next scene loaded. Shared helpers fill a script's Inspector fields by reflection,
 * give objects a sprite and a trigger box, and wrap clicking, loading and finishing back to a
 * menu. Steering helpers play the games automatically so that catches, time changes and scores can
 * be checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

public class MiniGameTests : GameTest
{
    // The games are entered from the main menu (the default map count).
    public MiniGameTests() { MiniGameDOScritp.mapCount = 4; }

    // A scene script; its Inspector fields get a hidden object (sprite, particles, text), a text,
    // a sound or a placeholder sprite.
    static T Script<T>(string name, params Type[] with) where T : Component
    {
        // Make is given the extra component types, and the script is added to that same object.
        T s = Make(name, Vector3.zero, with).AddComponent<T>();
        // GetFields with no binding flags reaches only public fields, so non-public serialized
        // fields keep their defaults.
        foreach (var f in typeof(T).GetFields())
        {
            Type t = f.FieldType;
            if (t == typeof(GameObject))
            {
                // Carrying a SpriteRenderer, a ParticleSystem and a Text lets a GetComponent for
                // any of the three succeed on this object.
                GameObject go = Make(f.Name, Vector3.zero, typeof(SpriteRenderer), typeof(ParticleSystem), typeof(Text));
                // It starts inactive, so a later activeSelf check shows that the game itself
                // switched it on.
                go.SetActive(false);
                f.SetValue(s, go);
            }
            else if (t == typeof(Text) || t == typeof(AudioSource))
                f.SetValue(s, new GameObject(f.Name).AddComponent(t));
            else if (t == typeof(Sprite))
                f.SetValue(s, Sprite(f.Name));
        }
        return s;
    }

    // A placeholder sprite and a trigger box the size of it, at the given place.
    static T Body<T>(T c, float x, float y, float w, float h) where T : Component
    {
        c.transform.position = V(x, y);
        c.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite(c.name, w, h);
        // The collider is added after the renderer has its sprite, so Unity sizes the box from the
        // sprite's bounds.
        c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        return c;
    }

    // A prefab of a falling or flying thing, named and tagged alike.
    static GameObject Thing(string tag, float x, float y, float size, params Type[] scripts)
    {
        // The prefab takes its name and its tag from one value, and the tests later find its
        // copies with FindGameObjectsWithTag.
        GameObject p = Body(Prefab(tag).transform, x, y, size, size).gameObject;
        p.tag = tag;
        foreach (Type t in scripts)
            p.AddComponent(t);
        return p;
    }

    static void Ads() { Make("AdmobInterstialLoader", Vector3.zero, typeof(AdmobIntersitialLoader)); }

    /// <summary>
    /// If no such component exists, the cast passes on null.
    /// </summary>
    static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }

    static T Load<T>(string scene) where T : Component
    {
        LoadFirstScene(scene);
        // One frame runs before the lookup, so the scene's start-up code has already run on what
        // is found.
        Step();
        return Find<T>();
    }

    static void Click(float x, float y)
    {
        // Press and release land on the same world point, and no frame is run between the two
        // calls here.
        PointerDown(V(x, y));
        PointerUp();
    }

    static void Done(Action click, string scene = "MiniGamesD")
    {
        // No button object is passed and the handler is called directly; the frame that follows
        // lets the scene change take effect before the asserts.
        ClickButton(null, click);
        Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }

    // The result: dialog, score, stars saved (5 at first, one per so many points), stars earned.
    static void Result(int score, int per, GameObject dialog, GameObject final, GameObject earned, Action done)
    {
        Assert.True(dialog.activeSelf);
        Assert.Equal(score.ToString(), final.GetComponent<Text>().text);
        // Stars come from integer division: a score of 130 with 50 per star saves 5 + 2 = 7 and
        // shows "+2".
        Assert.Equal(5 + score / per, PlayerPrefs.GetInt("stars"));
        Assert.Equal("+" + score / per, earned.GetComponent<Text>().text);
        Done(done);
    }

    static LoadMgames Menu(string scene)
    {
        RegisterScene(scene, () =>
        {
            // MiniGamesD2 gets LoadGame2 and LoadMgames2, MiniGamesD3 gets LoadGame3 and
            // LoadMgames3, and any other name gets LoadGame alone.
            Make("Canvas", Vector3.zero, scene == "MiniGamesD2" ? new[] { typeof(LoadGame2), typeof(LoadMgames2) }
                : scene == "MiniGamesD3" ? new[] { typeof(LoadGame3), typeof(LoadMgames3) } : new[] { typeof(LoadGame) });
            // Only the first menu gets the tips script, with starsbg shown, and the back button.
            if (scene == "MiniGamesD")
            {
                Script<LoadMgames>("tips").starsbg.SetActive(true);
                Script<BackToMap>("back");
            }
        });
        // Only the first menu's result is used; the loop below ignores the return value.
        return Load<LoadMgames>(scene);
    }

    [Fact]
    public void MiniGameMenusShowTipsLoadGamesWithTimeRunningAndGoBack()
    {
        LoadMgames tips = Menu("MiniGamesD");
        // With nothing saved, the back button's label shows the map's 5 stars.
        Assert.Equal("5", Find<BackToMap>().stars.GetComponent<Text>().text);
        // Opening the fruit game's tips hides the stars background and shows that game's tip.
        ClickButton(null, tips.LoadGameCF);
        Assert.False(tips.starsbg.activeSelf);
        Assert.True(tips.tipCf.activeSelf);

        // Each entry is (menu suffix, target scene, click); ("2", "FlyB2", …) builds MiniGamesD2
        // and expects FlyB2 to be active after the click.
        var loads = new (string, string, Action)[]
        {
            ("", "Fruits", () => Find<LoadGame>().LoadCF()),
            ("", "FlyB", () => Find<LoadGame>().LoadFB()),
            ("", "hammerminigame", () => Find<LoadGame>().LoadWhackaPet()),
            ("", "carracing", () => Find<LoadGame>().LoadCarRacing()),
            ("2", "Fruits2", () => Find<LoadGame2>().LoadCF()),
            ("2", "FlyB2", () => Find<LoadMgames2>().LoadGameFB()),
            ("3", "Fruits3", () => Find<LoadMgames3>().LoadGameCF()),
            ("3", "FlyB3", () => Find<LoadGame3>().LoadFB()),
        };
        foreach (var (from, to, click) in loads)
        {
            Menu("MiniGamesD" + from);
            Time.timeScale = 0f; // a paused game's frozen clock, carried into the menu
            Done(click, to);
            // Whichever loader ran, the clock is running again in the new scene.
            Assert.Equal(1f, Time.timeScale);
        }

        Menu("MiniGamesD");
        // The banner is flagged as showing so that going back to the map must be seen to hide it.
        AdmobIntersitialLoader.IsBannerShowing(true);
        Done(Find<BackToMap>().BackMap, "mainmenu");
        Assert.False(AdmobIntersitialLoader.BannerShown);
    }

    // The basket under the lowest falling thing (poop until one is caught): the catches by tag.
    static Dictionary<string, int> Follow(float seconds)
    {
        var caught = new[] { "Apple", "Gem", "Poop", "Time" }.ToDictionary(t => t, t => 0);
        var seen = new HashSet<GameObject>();
        for (int f = 0; f < seconds * 60; f++)
        {
            // Things are looked up again each frame, because spawners add them and the destroyer
            // removes them.
            var things = caught.Keys.SelectMany(GameObject.FindGameObjectsWithTag).ToList();
            // Only things still falling at gravity 1 above the basket's height count; after one
            // poop is caught, poop is skipped so the rest go to scoring catches.
            GameObject next = things.Where(t => t.GetComponent<Rigidbody2D>().gravityScale == 1 && t.transform.position.y > -2.8f
                && (t.tag != "Poop" || caught["Poop"] == 0)).OrderBy(t => t.transform.position.y).FirstOrDefault();
            // The pointer's y does not matter because the basket keeps its height; with nothing to
            // chase, it goes to the middle.
            PointerMove(V(next == null ? 0 : next.transform.position.x, 0));
            // A gravity scale of 5 marks a caught thing, and the seen set counts each one once
            // over the frames it lingers; destroyed objects compare equal to null and are skipped.
            foreach (GameObject t in things.Where(t => t != null && t.GetComponent<Rigidbody2D>().gravityScale == 5 && seen.Add(t)))
                caught[t.tag]++;
        }
        return caught;
    }

    [Fact]
    public void FruitBasketCatchesScoresChangesTimeSavesStarsPausesAndIsDone()
    {
        // A new player: no stars saved yet, so the count starts from the map's 5.
        RegisterScene("Fruits", () =>
        {
            MainCamera();
            GameControllerScript2 clock = Script<GameControllerScript2>("GameController");
            // Copies of this "Time" prefab are what the clock drops; timeLeft starts at 30.
            clock.ball = Thing("Time", 0, 6, 0.5f, typeof(Rigidbody2D));
            clock.timeLeft = 30;
            Make("Pause", Vector3.zero, typeof(Button));
            Make("Resume", Vector3.zero, typeof(Button));
            // The basket needs two AudioSources, and its trigger box is 1.5 wide at y -2.8.
            Body(Script<BasketMoveScript>("basket_front", typeof(AudioSource), typeof(AudioSource)), 0, -2.8f, 1.5f, 0.5f);
            foreach (string tag in new[] { "Apple", "Gem", "Poop" })
                Script<SpawnScript>(tag).fruit = Thing(tag, 0, 6, 0.5f, typeof(Rigidbody2D));
            // A 20-wide trigger below the basket takes whatever is missed.
            Body(Make("destroyer", Vector3.zero, typeof(DestroyerScript)).transform, 0, -6, 20, 1);
            Script<DoneButtonScript>("done");
        });
        BasketMoveScript basket = Load<BasketMoveScript>("Fruits");
        GameControllerScript2 clock = Find<GameControllerScript2>();
        PointerMove(V(1.5f, 3));
        // Only x follows the pointer, so a pointer at y 3 still leaves the basket at y -2.8.
        Assert.Equal(V(1.5f, -2.8f), basket.transform.position);
        PointerMove(V(-9, 0));
        // A pointer far to the left is clamped so the basket's half width (0.75) stays inside
        // -10/3, giving about -2.583.
        Assert.Equal(0.75f - 10f / 3, basket.transform.position.x, 3);

        var caught = Follow(12);
        // Apples are worth 40 and gems 100; for example, 8 apples and 1 gem make 420 points and 5
        // + 1 = 6 stars.
        int points = 40 * caught["Apple"] + 100 * caught["Gem"];
        Assert.True(caught["Time"] > 0 && caught["Poop"] > 0 && points >= 400);
        // At Time.time 12 with 2 clocks and 1 poop caught, the expected clock is 30 - 12 + 6 - 5 =
        // 19.
        Assert.Equal(30 - Time.time + 3 * caught["Time"] - 5 * caught["Poop"], clock.timeLeft, 2);
        Assert.Equal(points.ToString(), basket.scoreP.text);
        Assert.Equal(5 + points / 400, PlayerPrefs.GetInt("stars"));

        // Time runs out: pause and resume are switched off, then game over and reset show.
        Button pause = GameObject.Find("Pause").GetComponent<Button>(), resume = GameObject.Find("Resume").GetComponent<Button>();
        Assert.True(resume.enabled);
        // The loop is capped at a minute of frames so that a clock that never reaches zero cannot
        // hang the test.
        for (int f = 0; f < 60 * 60 && clock.timeLeft > 0; f++)
            Step();
        // One more frame is needed for the buttons to be switched off after the clock hits zero.
        Step();
        Assert.False(pause.enabled || resume.enabled);
        // Game over shows after about a second, and the reset button a second after that.
        RunSeconds(1.05f);
        Assert.True(clock.gameOver.activeSelf && !clock.resetButton.activeSelf);
        RunSeconds(1f);
        Assert.True(clock.resetButton.activeSelf);

        // Escape pauses the game by freezing the clock and shows the quit dialog.
        PressKey(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(basket.bG.activeSelf && basket.quit.activeSelf);
        Done(Find<DoneButtonScript>().LevelUnlock);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HatGameDropsBallsAfterStartWhileTimeLastsThenGameOver()
    {
        RegisterScene("hat", () =>
        {
            MainCamera();
            // The hat is kinematic and stays disabled until the game starts.
            HatController hat = Body(Script<HatController>("HatSprite", typeof(Rigidbody2D)), 0, -2.426f, 1.6f, 0.6f);
            hat.GetComponent<Rigidbody2D>().isKinematic = true;
            hat.enabled = false;
            GameControllerScript game = Script<GameControllerScript>("GameController");
            game.ball = Thing("ball", 0, 6, 0.5f, typeof(Rigidbody2D));
            game.timeLeft = 8;
            game.splashScreen.SetActive(true);
            game.startButton.SetActive(true);
        });
        GameControllerScript game = Load<GameControllerScript>("hat");
        Transform hat = GameObject.Find("HatSprite").transform;
        // The clock waits behind the splash screen.
        RunSeconds(1);
        // After a second behind the splash screen, the timer still shows its full 8.
        Assert.Equal("TimeLeft\n8", game.timerText.text);
        ClickButton(game.startButton, game.StartGame);
        Assert.False(game.splashScreen.activeSelf || game.startButton.activeSelf);
        PointerMove(V(2, 0));
        Step();
        // The hat follows the pointer's x and keeps its height.
        Assert.Equal(V(2, -2.426f), hat.position);
        Func<int> balls = () => GameObject.FindGameObjectsWithTag("ball").Length;
        RunSeconds(1.8f);
        // No ball falls in the first 1.8 seconds, and one is out by 2.1.
        Assert.Equal(0, balls());
        RunSeconds(0.3f);
        Assert.Equal(1, balls());
        // RunSeconds is given the gap to an absolute time of 9.9 since load, so the 8-second timer
        // that started about a second in has run out.
        RunSeconds(9.9f - Time.time);
        int fallen = balls();
        Assert.InRange(fallen, 3, 6);
        Assert.Equal("TimeLeft\n0", game.timerText.text);
        // At zero time the game over text is still hidden, but by 15.2 seconds it shows, and no
        // more balls have dropped.
        Assert.False(game.gameoverText.activeSelf);
        RunSeconds(15.2f - Time.time);
        Assert.Equal(fallen, balls());
        Assert.True(game.gameoverText.activeSelf && game.restartButton.activeSelf);
    }

    // One frame: the pointer held while the bird is below the height, let go above it.
    static void FlyTo(Transform bird, float y)
    {
        // If the bird is below and the button is held, or above and it is not, the input is
        // already right and one frame runs; otherwise only the button changes on this call.
        if (bird.position.y < y == Input.GetMouseButton(0))
            Step();
        else if (bird.position.y < y)
            PointerDown(V(0, -4));
        else
            PointerUp();
    }

    // The row of the nearest heart or cloud within reach, or a height above every row.
    static float Row(Transform bird, string tag, float near)
    {
        // Things up to 0.3 behind the bird still count, so one being passed is not dropped too
        // early.
        GameObject next = GameObject.FindGameObjectsWithTag(tag).Where(t => t.transform.position.x > bird.position.x - 0.3f)
            .OrderBy(t => t.transform.position.x).FirstOrDefault();
        // A thing farther ahead than near is ignored, and 3.2 keeps the bird high.
        return next != null && next.transform.position.x < bird.position.x + near ? next.transform.position.y : 3.2f;
    }

    [Fact]
    public void FlappyHeartFlapsHeartsAddTimeCloudEndsItExitLoadsMenu()
    {
        RegisterScene("FlyB", () =>
        {
            MainCamera();
            Ads();
            Make("Tbg", Vector3.zero);
            // The bird sits at x -1.5, is tagged Player, has 20 seconds and stays disabled until
            // the tap to start.
            var bird = Body(Script<BridControlScript>("Bird", typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(AudioSource)), -1.5f, 0, 0.5f, 0.5f);
            bird.gameObject.tag = "Player";
            bird.explosion = Prefab("explosion").transform;
            bird.timeleft = 20;
            bird.enabled = false;
            GameObject cloud = Thing("Cloud", 6.62f, 0, 0.5f, typeof(HeartControlScript), typeof(cllide));
            // The cloud's cllide gets the bird's deadBird sprite, which the crash check later
            // compares against.
            cloud.GetComponent<cllide>().dead = bird.deadBird;
            RandomHeart spawner = Script<RandomHeart>("HeartControl");
            spawner.heart = Thing("Heart", 6.62f, 0, 0.5f, typeof(HeartControlScript));
            spawner.cloud = cloud;
            spawner.enabled = false;
            Make("PauseButton", Vector3.zero, typeof(Button)).GetComponent<Button>().enabled = false;
            Body(Make("Grass", Vector3.zero, typeof(ScrollScrit)).transform, 0, -5, 20, 0.5f).gameObject.tag = "BackGround";
            Script<Tapstart>("tap");
            Script<ButtonScritp>("exit").transform.parent = new GameObject("finaldialogue").transform;
            Script<FraceControl>("hud");
        });
        BridControlScript control = Load<BridControlScript>("FlyB");
        Transform bird = control.transform;
        ClickButton(null, Find<Tapstart>().StartTap);
        // Starting removes the Tbg object and switches on the pause button.
        Assert.Null(GameObject.Find("Tbg"));
        Assert.True(GameObject.Find("PauseButton").GetComponent<Button>().enabled);
        PointerDown(V(0, -4));
        RunSeconds(0.5f);
        // Holding for half a second lifts the bird to between 0.5 and 1.5.
        Assert.InRange(bird.position.y, 0.5f, 1.5f);

        float before = control.timeleft;
        // The loop runs until timeleft rises, with before keeping the previous frame's value.
        for (int f = 0; f < 60 * 12 && control.timeleft <= before; f++)
        {
            before = control.timeleft;
            FlyTo(bird, Row(bird, "Heart", 2f));
        }
        // The gain is 3 less one frame's drain; for example, from 15.0 with a deltaTime of 1/60
        // the clock shows about 17.983.
        Assert.Equal(before - Time.deltaTime + 3, control.timeleft, 3);
        // One heart already brings the saved stars from 5 to 6.
        Assert.Equal(6, PlayerPrefs.GetInt("stars"));
        Assert.Equal(Mathf.RoundToInt(control.scoreGet).ToString(), control.count.text);
        Assert.Equal(Mathf.RoundToInt(control.timeleft).ToString(), control.timerText.text);

        for (int f = 0; f < 60 * 10 && control.enabled; f++)
            FlyTo(bird, Row(bird, "Cloud", 10f));
        // The crash disables control, shows the dead sprite, makes the collider solid, spawns an
        // explosion and plays the second sound.
        Assert.False(control.enabled);
        Assert.Same(control.deadBird, bird.GetComponent<SpriteRenderer>().sprite);
        Assert.False(bird.GetComponent<Collider2D>().isTrigger);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.True(bird.GetComponents<AudioSource>()[1].isPlaying);
        PointerUp();
        RunSeconds(1.1f);
        // Just over a second later, the final dialog shows the same score as the running counter.
        Assert.True(control.bg.activeSelf && control.Fdlog.activeSelf);
        Assert.Equal(control.count.text, control.finalScoreText.text);
        Done(Find<ButtonScritp>().LevelLoad);
    }

    [Fact]
    public void WhackAPetScoresBombAndClockChangeTimeThenResult()
    {
        RegisterScene("hammerminigame", () =>
        {
            MainCamera();
            Make("admob-banner_bg", Vector3.zero, typeof(SpriteRenderer));
            Ads();
            HammerMiniGame game = Script<HammerMiniGame>("hammer", typeof(AudioSource));
            game.holesArr = new List<GameObject>();
            game.gameobjects = new List<GameObject>();
            for (int i = 0; i < 9; i++)
            {
                // The nine holes form a 3 by 3 grid at x -2, 0, 2 and y -3, -1, 1; for example, i
                // = 5 is at (2, -1).
                Transform hole = Make("hole", V(i % 3 * 2 - 2, i / 3 * 2 - 3)).transform;
                GameObject back = Make("tower_back", hole.position, typeof(SpriteRenderer));
                back.transform.parent = hole;
                game.holesArr.Add(back);
                // Only five pet prefabs are given.
                if (i < 5)
                    game.gameobjects.Add(Thing("pet", 0, 0, 1));
            }
            game.timeallowed = 20;
        });
        HammerMiniGame game = Load<HammerMiniGame>("hammerminigame");
        int bombs = 0, clocks = 0;
        string last = game.timetext.text;
        for (int f = 0; f < 60 * 40 && !game.finaldialogue2.activeSelf; f++)
        {
            // Pets are tapped at once; one bomb and the clocks just after a tick, so that no tick
            // falls within the tap.
            bool ticked = last != (last = game.timetext.text);
            // Only popups grown past half scale are hit; names below "4" are tapped at once, "4"
            // is the bomb and "5" the clock.
            GameObject o = game.popupList.FirstOrDefault(p => p.transform.localScale.x > 0.5f
                && (p.name[0] < '4' || ticked && (p.name == "5" || bombs == 0)));
            if (o == null || !game.isgameRuning)
                Step();
            else
            {
                // Time and score are read before the click, so the effect of the hit can be
                // compared.
                int time = int.Parse(last), score = int.Parse(game.scoretext.text), n = int.Parse(o.name);
                Click(o.transform.position.x, o.transform.position.y);
                last = game.timetext.text;
                // A bomb takes 5 off but not below 0 (12 gives 7, 3 gives 0), and a clock adds 3
                // (12 gives 15); for a pet, the label is compared with itself.
                Assert.Equal(n == 4 ? Math.Max(time - 5, 0) : n == 5 ? time + 3 : int.Parse(last), int.Parse(last));
                // Each pet adds 10 points, while the bomb and the clock leave the score alone.
                Assert.Equal(n < 4 ? score + 10 : score, int.Parse(game.scoretext.text));
                bombs += n == 4 ? 1 : 0;
                clocks += n == 5 ? 1 : 0;
            }
        }
        int total = int.Parse(game.scoretext.text);
        Assert.True(bombs == 1 && clocks > 0 && total >= 50);
        // One star is given per 50 points.
        Result(total, 50, game.finaldialogue2, game.finalscore, game.starsearned, game.LevelUnlock);
    }

    // Taps beside the player's car until it stands in the lane at x.
    static void Lane(Transform car, float x)
    {
        // At most three taps are made, each left or right of the car with 0.25 s to move, stopping
        // once within 0.01 of x.
        for (int i = 0; i < 3 && Math.Abs(car.position.x - x) > 0.01f; i++)
        {
            Click(x > car.position.x ? 3 : -3, -3.47f);
            RunSeconds(0.25f);
        }
    }

    // Frames until the sound starts: the change of the time label on that frame.
    static int Until(CarRacingMiniGame game, AudioSource sound)
    {
        int before = 0;
        for (int f = 0; f < 60 * 12 && !sound.isPlaying; f++)
        {
            // The label is read before each frame, so the return value is that one frame's change;
            // for example, 25 before and 22 after gives -3. If the sound already plays, before
            // stays 0 and the current value is returned.
            before = int.Parse(game.timetext.text);
            Step();
        }
        return int.Parse(game.timetext.text) - before;
    }

    [Fact]
    public void CarRacingLanesCrashesAndPickupsChangeTimeThenResult()
    {
        RegisterScene("carracing", () =>
        {
            MainCamera();
            Ads();
            CarRacingMiniGame game = Script<CarRacingMiniGame>("game");
            // Traffic uses four copies of one car sprite and has three lanes at x -1.7, 0 and 1.7,
            // all at y 6.
            game.CarSpritesArr = Enumerable.Repeat(Sprite("car", 1, 1.5f), 4).ToList();
            game.CarSpawnPointArr = new List<Vector2> { V(-1.7f, 6), V(0, 6), V(1.7f, 6) };
            game.playercarsprt = Sprite("playercar", 1, 1.5f);
            game.timeSprite = Sprite("clock", 0.8f, 0.8f);
            game.timeallowed = 30;
        });
        CarRacingMiniGame game = Load<CarRacingMiniGame>("carracing");
        Transform car = GameObject.Find("playercar").transform;
        Lane(car, 1.7f);
        Assert.Equal(1.7f, car.position.x, 3);
        // A further tap to the right leaves the car in the right-hand lane.
        Click(3, -3.47f);
        RunSeconds(0.25f);
        Assert.Equal(1.7f, car.position.x, 3);

        // The test waits up to two seconds of frames for the first traffic car.
        for (int f = 0; f < 120 && game.CarsArr.Count == 0; f++)
            Step();
        Lane(car, game.CarsArr[0].mobject.transform.position.x);
        // Traffic, pickups and ticks keep time from the same start: a crash or pickup is no tick.
        Assert.Equal(-3, Until(game, game.CarDamageSound));
        // A crash also sounds the horn.
        Assert.True(game.CarHornSound.isPlaying);
        Step(2);
        // Two frames after the crash, the player's car is fully transparent.
        Assert.Equal(0f, car.GetComponent<SpriteRenderer>().color.a);

        // The pickup is found by the name "clock" and is driven into like traffic.
        for (int f = 0; f < 60 * 9 && GameObject.Find("clock") == null; f++)
            Step();
        Lane(car, GameObject.Find("clock").transform.position.x);
        // A clock pickup adds 5.
        Assert.Equal(5, Until(game, game.timecollectSound));

        for (int f = 0; f < 60 * 40 && !game.finaldialogue2.activeSelf; f++)
            Step();
        int score = int.Parse(game.scoretext.text);
        Assert.True(score >= 100);
        // One star is given per 100 points.
        Result(score, 100, game.finaldialogue2, game.finalscore, game.starsearned, game.LevelUnlock);
    }
}
