using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

public class MiniGameTests : GameTest
{
    // The games are entered from the main menu (the default map count).
    public MiniGameTests() { MiniGameDOScritp.mapCount = 4; }

    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    // A scene script whose empty Inspector fields get a hidden object (sprite, particles, text), a
    // text, a sound or a placeholder sprite.
    static T Script<T>(string name, params Type[] with) where T : Component
    {
        T script = Make(name, Vector3.zero, with).AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (t == typeof(GameObject))
            {
                GameObject go = Make(f.Name, Vector3.zero, typeof(SpriteRenderer), typeof(ParticleSystem), typeof(Text));
                go.SetActive(false);
                f.SetValue(script, go);
            }
            else if (t == typeof(Text) || t == typeof(AudioSource))
                f.SetValue(script, new GameObject(f.Name).AddComponent(t));
            else if (t == typeof(Sprite))
                f.SetValue(script, Sprite(f.Name));
        }
        return script;
    }

    // A prefab of a falling or flying thing with its tag.
    static GameObject Thing(string tag, float x, float y, float size, params Type[] scripts)
    {
        GameObject p = Prefab(tag);
        p.tag = tag;
        p.transform.position = new Vector3(x, y, 0);
        p.AddComponent<SpriteRenderer>().sprite = Sprite(tag, size, size);
        p.AddComponent<BoxCollider2D>().isTrigger = true;
        foreach (Type t in scripts)
            p.AddComponent(t);
        return p;
    }

    static T Load<T>(string scene) where T : Component
    {
        LoadFirstScene(scene);
        Step();
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    static void Click(float x, float y)
    {
        PointerDown(new Vector3(x, y, 0));
        PointerUp();
    }

    static void Done(Action click, string scene = "MiniGamesD")
    {
        ClickButton(null, click);
        Step();
        Assert.Equal(scene, Scene);
        Assert.Empty(Errors);
    }

    static GameObject Menu(string scene)
    {
        RegisterScene(scene, () =>
        {
            if (scene == "MiniGamesD")
            {
                Script<LoadMgames>("Canvas", typeof(LoadGame)).starsbg.SetActive(true);
                Script<BackToMap>("back");
            }
            else
                Make("Canvas", Vector3.zero, scene == "MiniGamesD2" ? new[] { typeof(LoadGame2), typeof(LoadMgames2) } : new[] { typeof(LoadGame3), typeof(LoadMgames3) });
        });
        LoadFirstScene(scene);
        Step();
        return GameObject.Find("Canvas");
    }

    // A wide trigger across the scene: a floor, the ground or the ceiling.
    static GameObject Bar(string name, string tag, float y, params Type[] scripts)
    {
        GameObject bar = Make(name, new Vector3(0, y, 0), scripts);
        bar.tag = tag;
        BoxCollider2D box = bar.AddComponent<BoxCollider2D>();
        box.size = new Vector2(20, 0.5f);
        box.isTrigger = true;
        return bar;
    }

    [Fact]
    public void MiniGamesMenusShowTipsLoadEachGameWithTimeRunningAndGoBack()
    {
        LoadMgames tips = Menu("MiniGamesD").GetComponent<LoadMgames>();
        BackToMap back = GameObject.Find("back").GetComponent<BackToMap>();
        Assert.Equal("5", back.stars.GetComponent<Text>().text);
        ClickButton(null, tips.LoadGameCF);
        Assert.False(tips.starsbg.activeSelf);
        Assert.True(tips.tipCf.activeSelf);
        ClickButton(null, tips.LoadCarRacingMiniGame);
        Assert.True(tips.carracingminigame.activeSelf);

        var loads = new (string, string, Action<GameObject>)[]
        {
            ("", "Fruits", m => m.GetComponent<LoadGame>().LoadCF()),
            ("", "FlyB", m => m.GetComponent<LoadGame>().LoadFB()),
            ("", "hammerminigame", m => m.GetComponent<LoadGame>().LoadWhackaPet()),
            ("", "carracing", m => m.GetComponent<LoadGame>().LoadCarRacing()),
            ("2", "Fruits2", m => m.GetComponent<LoadGame2>().LoadCF()),
            ("2", "FlyB2", m => m.GetComponent<LoadMgames2>().LoadGameFB()),
            ("3", "Fruits3", m => m.GetComponent<LoadMgames3>().LoadGameCF()),
            ("3", "FlyB3", m => m.GetComponent<LoadGame3>().LoadFB()),
        };
        foreach (var (from, to, click) in loads)
        {
            GameObject m = Menu("MiniGamesD" + from);
            Time.timeScale = 0f; // a paused game's frozen clock, carried into the menu
            Done(() => click(m), to);
            Assert.Equal(1f, Time.timeScale);
        }

        Menu("MiniGamesD");
        AdmobIntersitialLoader.IsBannerShowing(true);
        Done(GameObject.Find("back").GetComponent<BackToMap>().BackMap, "mainmenu");
        Assert.False(AdmobIntersitialLoader.BannerShown);
    }

    // The player keeps the basket under the lowest falling thing (poop only until one is caught);
    // counts the catches by tag and checks each lone clock or poop catch against the countdown.
    static Dictionary<string, int> Follow(float seconds, GameControllerScript2 clock)
    {
        Dictionary<string, int> caught = new[] { "Apple", "Gem", "Poop", "Time" }.ToDictionary(t => t, t => 0);
        HashSet<GameObject> seen = new HashSet<GameObject>();
        for (int f = 0; f < seconds * 60; f++)
        {
            List<GameObject> things = caught.Keys.SelectMany(GameObject.FindGameObjectsWithTag).ToList();
            GameObject next = things.Where(t => t.GetComponent<Rigidbody2D>().gravityScale == 1 && t.transform.position.y > -2.8f
                && (t.tag != "Poop" || caught["Poop"] == 0)).OrderBy(t => t.transform.position.y).FirstOrDefault();
            float before = clock.timeLeft;
            PointerMove(new Vector3(next == null ? 0 : next.transform.position.x, 0, 0));
            List<GameObject> now = things.Where(t => t != null && t.GetComponent<Rigidbody2D>().gravityScale == 5 && seen.Add(t)).ToList();
            foreach (GameObject t in now)
                caught[t.tag]++;
            if (now.Count == 1 && before > 0 && (now[0].tag == "Time" || now[0].tag == "Poop"))
                Assert.Equal(before - Time.deltaTime + (now[0].tag == "Time" ? 3 : -5), clock.timeLeft, 3);
        }
        return caught;
    }

    [Fact]
    public void FruitBasketFollowsPointerScoresChangesTimeSavesStarsPausesAndIsDone()
    {
        PlayerPrefs.SetInt("stars", 5);
        RegisterScene("Fruits", () =>
        {
            MainCamera();
            GameControllerScript2 clock = Script<GameControllerScript2>("GameController");
            clock.ball = Thing("Time", 0, 6, 0.5f, typeof(Rigidbody2D));
            clock.timeLeft = 30;
            Make("Pause", Vector3.zero, typeof(Button));
            Make("Resume", Vector3.zero, typeof(Button));
            GameObject basket = Script<BasketMoveScript>("basket_front", typeof(SpriteRenderer), typeof(AudioSource), typeof(AudioSource)).gameObject;
            basket.transform.position = new Vector3(0, -2.8f, 0);
            basket.GetComponent<SpriteRenderer>().sprite = Sprite("basket", 1.5f, 0.5f);
            basket.AddComponent<BoxCollider2D>().isTrigger = true;
            foreach (string tag in new[] { "Apple", "Gem", "Poop" })
                Script<SpawnScript>(tag).fruit = Thing(tag, 0, 6, 0.5f, typeof(Rigidbody2D));
            Bar("destroyer", "Untagged", -6, typeof(DestroyerScript));
            Script<DoneButtonScript>("done");
        });
        BasketMoveScript basket = Load<BasketMoveScript>("Fruits");
        GameControllerScript2 clock = GameObject.Find("GameController").GetComponent<GameControllerScript2>();
        PointerMove(new Vector3(1.5f, 3, 0));
        Assert.Equal(new Vector3(1.5f, -2.8f, 0), basket.transform.position);
        PointerMove(new Vector3(-9, 0, 0));
        Assert.Equal(0.75f - 10f / 3, basket.transform.position.x, 3);

        Dictionary<string, int> caught = Follow(12, clock);
        int points = 40 * caught["Apple"] + 100 * caught["Gem"];
        Assert.True(caught["Time"] > 0 && caught["Poop"] > 0 && points >= 400, string.Join(",", caught));
        Assert.Equal(points.ToString(), basket.scoreP.text);
        Assert.Equal(5 + points / 400, PlayerPrefs.GetInt("stars"));

        // Time runs out: pause and resume are switched off, then game over and reset show.
        Button resume = GameObject.Find("Resume").GetComponent<Button>();
        Assert.True(resume.enabled);
        for (int f = 0; f < 60 * 60 && clock.timeLeft > 0; f++)
            Step();
        Step();
        Assert.False(resume.enabled || GameObject.Find("Pause").GetComponent<Button>().enabled);
        Assert.Equal("TimeLeft\n0", clock.timerText.text);
        RunSeconds(1.05f);
        Assert.True(clock.gameOver.activeSelf);
        Assert.False(clock.resetButton.activeSelf);
        RunSeconds(1f);
        Assert.True(clock.resetButton.activeSelf);

        PressKey(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(basket.bG.activeSelf && basket.quit.activeSelf);
        Done(GameObject.Find("done").GetComponent<DoneButtonScript>().LevelUnlock);
    }

    [Fact]
    public void HatGameStartsOnTapDropsBallsWhileTimeLastsThenGameOverAndRestart()
    {
        RegisterScene("hat", () =>
        {
            MainCamera();
            HatController hat = Script<HatController>("HatSprite", typeof(SpriteRenderer), typeof(Rigidbody2D));
            hat.transform.position = new Vector3(0, -2.426f, 0);
            hat.GetComponent<SpriteRenderer>().sprite = Sprite("hat", 1.6f, 0.6f);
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
        RunSeconds(1);
        PointerMove(new Vector3(2, 0, 0));
        Assert.Equal(0f, hat.position.x);

        ClickButton(game.startButton, game.StartGame);
        Assert.False(game.splashScreen.activeSelf || game.startButton.activeSelf);
        Step(2);
        Assert.Equal(new Vector3(2, -2.426f, 0), hat.position);
        PointerMove(new Vector3(9, 0, 0));
        Step();
        Assert.Equal(10f / 3 - 0.8f, hat.position.x, 3);

        RunSeconds(1.8f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ball"));
        RunSeconds(0.3f);
        Assert.Single(GameObject.FindGameObjectsWithTag("ball"));
        RunSeconds(9.9f - Time.time);
        int balls = GameObject.FindGameObjectsWithTag("ball").Length;
        Assert.InRange(balls, 3, 6);
        Assert.Equal("TimeLeft\n0", game.timerText.text);
        Assert.False(game.gameoverText.activeSelf);
        RunSeconds(14.2f - Time.time);
        Assert.Equal(balls, GameObject.FindGameObjectsWithTag("ball").Length);
        Assert.True(game.gameoverText.activeSelf && game.restartButton.activeSelf);
        Assert.Empty(Errors);
    }

    // One frame of play: the pointer is held while the bird is below the height, let go above it.
    static void FlyTo(Transform bird, float y)
    {
        if (bird.position.y < y == Input.GetMouseButton(0))
            Step();
        else if (bird.position.y < y)
            PointerDown(new Vector3(0, -4, 0));
        else
            PointerUp();
    }

    // The row of the nearest heart or cloud still coming, or the height above every row.
    static float Row(Transform bird, string tag, float near)
    {
        GameObject next = GameObject.FindGameObjectsWithTag(tag).Where(t => t.transform.position.x > bird.position.x - 0.3f)
            .OrderBy(t => t.transform.position.x).FirstOrDefault();
        return next != null && next.transform.position.x < bird.position.x + near ? next.transform.position.y : 3.2f;
    }

    [Fact]
    public void FlappyHeartHoldingFlapsHeartsAddTimeCloudEndsItAndExitLoadsMenu()
    {
        RegisterScene("FlyB", () =>
        {
            MainCamera();
            Make("AdmobInterstialLoader", Vector3.zero, typeof(AdmobIntersitialLoader));
            Make("Tbg", Vector3.zero);
            BridControlScript bird = Script<BridControlScript>("Bird", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(AudioSource));
            bird.gameObject.tag = "Player";
            bird.transform.position = new Vector3(-1.5f, 0, 0);
            bird.GetComponent<SpriteRenderer>().sprite = Sprite("bird", 0.5f, 0.5f);
            bird.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            bird.GetComponent<Rigidbody2D>().gravityScale = 0;
            bird.explosion = Prefab("explosion").transform;
            bird.timeleft = 20;
            bird.enabled = false;
            GameObject cloud = Thing("Cloud", 6.62f, 0, 0.5f, typeof(HeartControlScript), typeof(cllide));
            cloud.GetComponent<cllide>().explosion = bird.explosion;
            cloud.GetComponent<cllide>().dead = bird.deadBird;
            RandomHeart spawner = Script<RandomHeart>("HeartControl");
            spawner.heart = Thing("Heart", 6.62f, 0, 0.5f, typeof(HeartControlScript));
            spawner.cloud = cloud;
            spawner.enabled = false;
            Make("PauseButton", Vector3.zero, typeof(Button)).GetComponent<Button>().enabled = false;
            Bar("Grass", "BackGround", -5, typeof(SpriteRenderer), typeof(ScrollScrit));
            Bar("ceiling", "Upper", 4.8f);
            Script<Tapstart>("tap");
            Script<ButtonScritp>("exit").transform.parent = new GameObject("finaldialogue").transform;
            Script<FraceControl>("hud");
        });
        BridControlScript control = Load<BridControlScript>("FlyB");
        Transform bird = control.transform;
        GameObject tap = GameObject.Find("tap");
        ClickButton(tap, tap.GetComponent<Tapstart>().StartTap);
        Assert.Null(GameObject.Find("Tbg"));
        Assert.False(tap.activeSelf);
        Assert.True(GameObject.Find("PauseButton").GetComponent<Button>().enabled);
        PointerDown(new Vector3(0, -4, 0));
        RunSeconds(0.5f);
        float held = bird.position.y;
        Assert.InRange(held, 0.5f, 1.5f);
        PointerUp();
        RunSeconds(0.3f);
        Assert.True(bird.position.y < held - 0.5f);

        float before = control.timeleft;
        for (int f = 0; f < 60 * 12 && control.timeleft <= before; f++)
        {
            before = control.timeleft;
            FlyTo(bird, Row(bird, "Heart", 2f));
        }
        Assert.Equal(before - Time.deltaTime + 3, control.timeleft, 3);
        Assert.True(control.scoreGet >= 150);
        Assert.Equal(6, PlayerPrefs.GetInt("stars"));
        Assert.Equal(Mathf.RoundToInt(control.scoreGet).ToString(), control.count.text);
        Assert.Equal(Mathf.RoundToInt(control.timeleft).ToString(), control.timerText.text);
        Assert.True(GameObject.Find("Grass").GetComponent<Renderer>().material.mainTextureOffset.x > 1);

        for (int f = 0; f < 60 * 10 && control.enabled; f++)
            FlyTo(bird, Row(bird, "Cloud", 10f));
        Assert.False(control.enabled);
        Assert.Same(control.deadBird, bird.GetComponent<SpriteRenderer>().sprite);
        Assert.False(bird.GetComponent<Collider2D>().isTrigger);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.True(bird.GetComponents<AudioSource>()[1].isPlaying);
        PointerUp();
        RunSeconds(1.1f);
        Assert.True(control.bg.activeSelf && control.Fdlog.activeSelf);
        Assert.Equal(control.count.text, control.finalScoreText.text);
        Done(GameObject.Find("exit").GetComponent<ButtonScritp>().LevelLoad);
    }

    [Fact]
    public void WhackAPetTapsScoreBombTakesTimeClockAddsItThenFinalDialogAndStars()
    {
        RegisterScene("hammerminigame", () =>
        {
            MainCamera();
            Make("admob-banner_bg", Vector3.zero, typeof(SpriteRenderer));
            Make("AdmobInterstialLoader", Vector3.zero, typeof(AdmobIntersitialLoader));
            HammerMiniGame game = Script<HammerMiniGame>("hammer", typeof(AudioSource));
            game.holesArr = new List<GameObject>();
            game.gameobjects = new List<GameObject>();
            for (int i = 0; i < 9; i++)
            {
                Transform hole = new GameObject("hole").transform;
                hole.position = new Vector3(i % 3 * 2 - 2, i / 3 * 2 - 3, 0);
                GameObject back = Make("tower_back", hole.position, typeof(SpriteRenderer));
                back.transform.parent = hole;
                game.holesArr.Add(back);
                if (i < 5)
                    game.gameobjects.Add(Thing("pet", 0, 0, 1));
            }
            game.timeallowed = 20;
        });
        HammerMiniGame game = Load<HammerMiniGame>("hammerminigame");
        Assert.Equal("20", game.timetext.text);
        int bombs = 0, clocks = 0;
        string last = game.timetext.text;
        for (int f = 0; f < 60 * 40 && !game.finaldialogue2.activeSelf; f++)
        {
            // A bomb or a clock is tapped just after a tick, so no tick falls within the tap.
            bool ticked = last != game.timetext.text;
            last = game.timetext.text;
            GameObject o = game.popupList.FirstOrDefault(p => p != null && p.transform.localScale.x > 0.5f
                && (p.name != "4" && p.name != "5" || ticked && (p.name == "5" || bombs == 0)));
            if (o == null || !game.isgameRuning)
            {
                Step();
                continue;
            }
            int time = int.Parse(last), score = int.Parse(game.scoretext.text);
            Click(o.transform.position.x, o.transform.position.y);
            last = game.timetext.text;
            if (o.name == "4" || o.name == "5")
                Assert.Equal(o.name == "4" ? Math.Max(time - 5, 0) : time + 3, int.Parse(last));
            Assert.Equal(int.Parse(o.name) < 4 ? score + 10 : score, int.Parse(game.scoretext.text));
            Assert.DoesNotContain(o, game.popupList);
            bombs += o.name == "4" ? 1 : 0;
            clocks += o.name == "5" ? 1 : 0;
        }
        int total = int.Parse(game.scoretext.text);
        Assert.True(bombs == 1 && clocks > 0 && total >= 50, bombs + " " + clocks + " " + total);
        Assert.True(game.finaldialogue2.activeSelf && game.blackbg.activeSelf);
        Assert.Equal(total.ToString(), game.finalscore.GetComponent<Text>().text);
        Assert.Equal(5 + total / 50, PlayerPrefs.GetInt("stars"));
        Assert.Equal("+" + total / 50, game.starsearned.GetComponent<Text>().text);
        Done(game.LevelUnlock);
    }

    // Taps beside the player's car until it stands in the lane at x.
    static void Lane(Transform car, float x)
    {
        for (int i = 0; i < 3 && Math.Abs(car.position.x - x) > 0.01f; i++)
        {
            Click(x > car.position.x ? 3 : -3, -3.47f);
            RunSeconds(0.25f);
        }
    }

    // Plays frames until the sound starts; returns the change of the time label on that frame (a
    // tick of the clock may fall on the same frame).
    static int Until(CarRacingMiniGame game, AudioSource sound)
    {
        int before = int.Parse(game.timetext.text);
        for (int f = 0; f < 60 * 12 && !sound.isPlaying; f++)
        {
            before = int.Parse(game.timetext.text);
            Step();
        }
        return int.Parse(game.timetext.text) - before;
    }

    [Fact]
    public void CarRacingTapsChangeLaneCrashesCostTimePickupsAddItThenStars()
    {
        RegisterScene("carracing", () =>
        {
            MainCamera();
            Make("AdmobInterstialLoader", Vector3.zero, typeof(AdmobIntersitialLoader));
            CarRacingMiniGame game = Script<CarRacingMiniGame>("game");
            game.CarSpritesArr = Enumerable.Range(0, 4).Select(i => Sprite("car", 1, 1.5f)).ToList();
            game.CarSpawnPointArr = new List<Vector2> { new Vector2(-1.7f, 6), new Vector2(0, 6), new Vector2(1.7f, 6) };
            game.playercarsprt = Sprite("playercar", 1, 1.5f);
            game.timeSprite = Sprite("clock", 0.8f, 0.8f);
            game.timeallowed = 30;
        });
        CarRacingMiniGame game = Load<CarRacingMiniGame>("carracing");
        Transform car = GameObject.Find("playercar").transform;
        Assert.Equal(new Vector3(0, -3.47f, 0), car.position);
        Lane(car, 1.7f);
        Assert.Equal(1.7f, car.position.x, 3);
        Click(3, -3.47f);
        RunSeconds(0.25f);
        Assert.Equal(1.7f, car.position.x, 3);

        for (int f = 0; f < 120 && game.CarsArr.Count == 0; f++)
            Step();
        Lane(car, game.CarsArr[0].mobject.transform.position.x);
        Assert.Contains(Until(game, game.CarDamageSound), new[] { -3, -4 });
        Assert.True(game.CarHornSound.isPlaying);
        Step(2);
        Assert.Equal(0f, car.GetComponent<SpriteRenderer>().color.a);

        GameObject pickup = null;
        for (int f = 0; f < 60 * 9 && pickup == null; f++)
        {
            Step();
            pickup = GameObject.Find("clock");
        }
        Lane(car, pickup.transform.position.x);
        Assert.Contains(Until(game, game.timecollectSound), new[] { 5, 4 });

        for (int f = 0; f < 60 * 40 && !game.finaldialogue2.activeSelf; f++)
            Step();
        int score = int.Parse(game.scoretext.text);
        Assert.True(game.finaldialogue2.activeSelf && score >= 100);
        Assert.Equal(score.ToString(), game.finalscore.GetComponent<Text>().text);
        Assert.Equal(5 + score / 100, PlayerPrefs.GetInt("stars"));
        Assert.Equal("+" + score / 100, game.starsearned.GetComponent<Text>().text);
        Vector3 traffic = game.CarsArr.Last().mobject.transform.position;
        RunSeconds(0.5f);
        Assert.Equal(traffic, game.CarsArr.Last().mobject.transform.position);
        Done(game.LevelUnlock);
    }
}
