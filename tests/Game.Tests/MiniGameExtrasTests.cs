using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Issue 11: the mini-games' HUD and result by entry point, the pause panel, and the shirt, syrup
// and toy mini-games.
public class MiniGameExtrasTests : GameTest, IDisposable
{
    static readonly Dictionary<string, GameObject> O = new Dictionary<string, GameObject>();
    static int builds;

    // The entry point is static in the game: the next test starts from the game's default again.
    public void Dispose() { MiniGameDOScritp.mapCount = 4; }

    static GameObject N(string name, bool active, params Type[] types) { return At(name, Vector3.zero, null, active, types); }

    static GameObject At(string name, Vector3 position, GameObject parent, bool active, params Type[] types)
    {
        GameObject go = Make(name, position, types);
        if (parent != null)
            go.transform.parent = parent.transform;
        O[parent == null ? name : parent.name + "/" + name] = go;
        if (!active)
            go.SetActive(false);
        return go;
    }

    static T C<T>(string name) { return O[name].GetComponent<T>(); }

    static List<Sprite> Sprites(string name, int n) { return Enumerable.Range(1, n).Select(i => UnityHost.Sprite(name + i)).ToList(); }

    static void Click<T>(string button, Action<T> call) { UnityHost.ClickButton(O[button], () => call(C<T>(button))); }

    static void Face(string name)
    {
        CharacterExpressions face = N(name, true, typeof(SpriteRenderer), typeof(AudioSource), typeof(CharacterExpressions)).GetComponent<CharacterExpressions>();
        face.ExpressionSprtList = Sprites("face", 3);
    }

    // ---- J44: entry point ----

    static void EntryScenes()
    {
        UnityHost.RegisterScene("Map", () =>
        {
            foreach (string b in new[] { "1Ena", "2Ena", "3Ena", "4Ena", "5Ena", "MgEna" })
                N(b, true, typeof(Button));
            MiniGameDOScritp stop = N("MgStop", true, typeof(Button), typeof(Image), typeof(AudioSource), typeof(MiniGameDOScritp)).GetComponent<MiniGameDOScritp>();
            stop.arrowButton = N("arrow", true, typeof(Image));
            stop.amb1 = N("van", true, typeof(SpriteRenderer));
            stop.bg = N("mgbg", false);
            stop.dialouge = N("mgdialog", false);
        });
        UnityHost.RegisterScene("FlyB", () =>
        {
            FraceControl f = N("HudControl", true, typeof(FraceControl)).GetComponent<FraceControl>();
            f.dialouge = N("quitdialog", false);
            f.bg = N("quitbg", false);
            f.hudWithScore = N("hudWithScore", true);
            f.hudWithoutScore = N("hudWithoutScore", true);
        });
        UnityHost.RegisterScene("carracing", () =>
        {
            UnityHost.MainCamera();
            N("AdmobInterstialLoader", true, typeof(AdmobIntersitialLoader));
            CarRacingMiniGame c = N("CarRacing", true, typeof(CarRacingMiniGame)).GetComponent<CarRacingMiniGame>();
            c.background = N("road", true, typeof(SpriteRenderer));
            c.playercarsprt = c.hudlayer_mainmenu_sprt = UnityHost.Sprite("car");
            c.CarSpritesArr = Sprites("traffic", 4);
            c.CarSpawnPointArr = new List<Vector2> { new Vector2(-1.7f, 7), new Vector2(0, 7), new Vector2(1.7f, 7) };
            c.timetext = N("timetext", true, typeof(Text)).GetComponent<Text>();
            c.scoretext = N("scoretext", true, typeof(Text)).GetComponent<Text>();
            c.timetickSound = N("tick", true, typeof(AudioSource)).GetComponent<AudioSource>();
            c.timeoverSound = N("timeover", true, typeof(AudioSource)).GetComponent<AudioSource>();
            c.timeoverdialogue = N("timeoverdialogue", true);
            c.timeoverclock = N("clock", true);
            c.starsearned = N("starsearned", true, typeof(Text));
            c.finalscore = N("finalscore", false, typeof(Text));
            c.blackbg = N("blackbg", false);
            c.finaldialogue = N("finaldialogue", false);
            c.finaldialogue2 = N("finaldialogue2", false);
            c.donebtn = N("donebtn", false);
            c.timeallowed = 1;
        });
    }

    [Fact]
    public void MainMenuAndMapStopShowTheirOwnHudAndResult()
    {
        EntryScenes();
        MiniGameDOScritp.mapCount = 4;
        foreach (bool fromMap in new[] { false, true })
        {
            if (fromMap)
            {
                UnityHost.LoadFirstScene("Map");
                UnityHost.Step();
                Click<MiniGameDOScritp>("MgStop", s => s.MGameDOpen());
                Assert.True(O["mgdialog"].activeSelf);
            }
            UnityHost.LoadFirstScene("FlyB");
            UnityHost.Step();
            Assert.Equal(fromMap, O["hudWithScore"].activeSelf);
            Assert.Equal(!fromMap, O["hudWithoutScore"].activeSelf);

            UnityHost.LoadFirstScene("carracing");
            UnityHost.RunSeconds(3.5f);
            Assert.True(O["finalscore"].activeSelf && O["blackbg"].activeSelf);
            Assert.Equal(fromMap, O["finaldialogue"].activeSelf && O["donebtn"].activeSelf);
            Assert.Equal(!fromMap, O["finaldialogue2"].activeSelf);
        }
        Assert.Empty(UnityHost.Errors);
    }

    // ---- J45: pause panel ----

    static void PauseScene(string name)
    {
        UnityHost.RegisterScene(name, () =>
        {
            builds++;
            GameObject panel = N("paused", false), bg = N("bG-1", false);
            PauseButtonScipt p = N("PauseButton", true, typeof(Button), typeof(PauseButtonScipt)).GetComponent<PauseButtonScipt>();
            p.dialouge = panel;
            p.bg = bg;
            PauseGameScript g = N("PauseG", true, typeof(Button), typeof(PauseGameScript)).GetComponent<PauseGameScript>();
            g.pasue = panel;
            g.bG = bg;
            N("PauseS", true, typeof(Button), typeof(PauseScript)).GetComponent<PauseScript>().bG = bg;
            N("Resume", true, typeof(Button), typeof(ResumeScript));
            N("Restart", true, typeof(Button), typeof(RestartScript));
            N("Quit", true, typeof(Button), typeof(QuitGame));
            N("Back", true, typeof(Button), typeof(LevelBAckM));
            N("Tick", true, typeof(Button), typeof(TickScript)).GetComponent<TickScript>().SceneName = "MiniGamesD2";
        });
        UnityHost.LoadFirstScene(name);
        UnityHost.Step();
    }

    [Fact]
    public void PauseFreezesResumeRunsRestartReloadsQuitLeaves()
    {
        PauseScene("FlyB");
        Click<PauseButtonScipt>("PauseButton", p => p.GamePause());
        float t = Time.time;
        UnityHost.RunSeconds(1);
        Assert.Equal(t, Time.time);
        Assert.True(O["paused"].activeSelf && O["bG-1"].activeSelf);

        Click<ResumeScript>("Resume", r => r.GameR());
        Assert.False(O["paused"].activeSelf || O["bG-1"].activeSelf);
        UnityHost.RunSeconds(1);
        Assert.InRange(Time.time - t, 0.99f, 1.01f);

        Click<PauseButtonScipt>("PauseButton", p => p.GamePause());
        int before = builds;
        Click<RestartScript>("Restart", r => r.GameRestart());
        UnityHost.Step();
        Assert.Equal(before + 1, builds);
        Assert.Equal("FlyB", SceneManager.GetActiveScene().name);
        Assert.False(O["paused"].activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Click<PauseButtonScipt>("PauseButton", p => p.GamePause());
        Click<QuitGame>("Quit", q => q.GameEnd());
        UnityHost.Step();
        Assert.Equal("MiniGamesD", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void OtherPauseAndLeaveButtonsKeepTheirOwnRules()
    {
        // Escape on PauseGameScript shows the panel but lets time run; FraceControl's Escape freezes it.
        PauseScene("Fruits");
        UnityHost.PressKey(KeyCode.Escape);
        Assert.True(O["paused"].activeSelf && O["bG-1"].activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Click<ResumeScript>("Resume", r => r.GameR());
        Click<PauseGameScript>("PauseG", p => p.PauseG());
        Assert.Equal(0f, Time.timeScale);
        Click<ResumeScript>("Resume", r => r.GameR());
        Click<PauseScript>("PauseS", p => p.gamePause());
        Assert.True(O["bG-1"].activeSelf && !O["paused"].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Click<TickScript>("Tick", t => t.GameStart());
        UnityHost.Step();
        Assert.Equal("MiniGamesD2", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);

        EntryScenes();
        UnityHost.LoadFirstScene("FlyB");
        UnityHost.Step();
        UnityHost.PressKey(KeyCode.Escape);
        Assert.True(O["quitdialog"].activeSelf && O["quitbg"].activeSelf);
        Assert.Equal(0f, Time.timeScale);

        var leaves = new (string button, Action<GameObject> click, string scene)[]
        {
            ("Restart", b => b.GetComponent<RestartScript>().QuitGame(), "MiniGamesD"),
            ("Back", b => b.GetComponent<LevelBAckM>().Back(), "MiniGamesD"),
            ("Resume", b => b.GetComponent<ResumeScript>().ResetL(), "Level1"),
        };
        foreach (var (button, click, scene) in leaves)
        {
            PauseScene("Fruits");
            UnityHost.ClickButton(O[button], () => click(O[button]));
            UnityHost.Step();
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
        Assert.Empty(UnityHost.Errors);
    }

    // ---- J46: shirt dress-up ----

    static List<GameObject> Items(string view, List<GameObject> locks)
    {
        List<GameObject> items = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject item = At(i.ToString(), Vector3.zero, O[view], true, typeof(Button), typeof(Image));
            GameObject lk = At("lock", Vector3.zero, item, true, typeof(Image));
            locks.Add(lk);
            items.Add(item);
        }
        return items;
    }

    static void ShirtScene()
    {
        UnityHost.RegisterScene("Level4", () =>
        {
            UnityHost.MainCamera();
            ShirtMiniGame s = N("ShirtGrid", true, typeof(AudioSource), typeof(ShirtMiniGame)).GetComponent<ShirtMiniGame>();
            s.ShirtSprtList = Sprites("shirt", 3);
            s.PatternsSprtList = Sprites("pattern", 3);
            s.StickersPrefabList = Enumerable.Range(1, 3).Select(i =>
            {
                GameObject sticker = UnityHost.Prefab("sticker" + i);
                foreach (Type t in new[] { typeof(RectTransform), typeof(Image), typeof(BoxCollider2D), typeof(DragSticker) })
                    sticker.AddComponent(t);
                return sticker;
            }).ToList();
            s.ShirtSelected = At("shirt", new Vector3(0, 1, 0), null, true, typeof(RectTransform), typeof(Image));
            s.PatternSelected = At("pattern", Vector3.zero, O["shirt"], true, typeof(Image));
            s.LockList = new List<GameObject>();
            s.Shirtsscrollview = N("shirts", true);
            s.Patternsscrollview = N("patterns", false);
            s.Stickersscrollview = N("stickers", false);
            foreach (string view in new[] { "shirts", "patterns", "stickers" })
                Items(view, s.LockList);
            s.btntoHighLightList = new[] { "ShirtsTab", "PatternsTab", "StickersTab" }.Select(name =>
            {
                GameObject tab = N(name, true, typeof(Image), typeof(Button));
                tab.GetComponent<Button>().spriteState = new SpriteState { pressedSprite = UnityHost.Sprite(name + "on"), disabledSprite = UnityHost.Sprite(name + "off") };
                return tab;
            }).ToList();
            N("Bin", true, typeof(Button));
            N("Close", true, typeof(Button));
            s.Objects_toHide_List = new List<GameObject> { N("tabs", true), O["Close"], O["Bin"] };
            Face("kid_face");
            s.FaceExpressionObj = O["kid_face"];
            s.LevelCompleteParticle = N("particles", false);
            s.LevelCompleteObj = N("levelcomplete", false);
            s.homebtn = N("home", true, typeof(RectTransform));
            s.InappStore = N("store", false);
        });
        UnityHost.LoadFirstScene("Level4");
        UnityHost.Step();
    }

    static void Shirt(string button, Action<ShirtMiniGame> call) { UnityHost.ClickButton(O[button], () => call(C<ShirtMiniGame>("ShirtGrid"))); }

    [Fact]
    public void ShirtPatternAndStickersDressTheShirtAndCloseEndsHappy()
    {
        ShirtScene();
        Assert.False(O["home"].activeSelf);
        Shirt("shirts/2", s => s.ShowShirt());
        Assert.Equal("shirt2", C<Image>("shirt").sprite.name);

        Shirt("PatternsTab", s => s.ShowPatternsScrollView());
        Assert.True(O["patterns"].activeSelf && !O["shirts"].activeSelf);
        Assert.Equal("PatternsTabon", C<Image>("PatternsTab").sprite.name);
        Assert.Equal("ShirtsTaboff", C<Image>("ShirtsTab").sprite.name);
        Shirt("patterns/3", s => s.ShowPattern());
        Assert.Equal("pattern3", C<Image>("shirt/pattern").sprite.name);

        Shirt("StickersTab", s => s.ShowStickersScrollView());
        Shirt("stickers/1", s => s.ShowSticker());
        Shirt("stickers/3", s => s.ShowSticker());
        Transform shirt = O["shirt"].transform;
        Assert.Equal(3, shirt.childCount);
        GameObject sticker = shirt.GetChild(2).gameObject;
        UnityHost.Drag(sticker, new Vector3(1.5f, 2, 0));
        Assert.Equal(new Vector3(1.5f, 2, 0), sticker.transform.position);

        Shirt("Bin", s => s.RecyleBinBtn());
        UnityHost.RunSeconds(0.3f);
        Assert.Equal(1, shirt.childCount);
        Assert.False(C<Image>("shirt/pattern").enabled);
        Assert.Empty(C<ShirtMiniGame>("ShirtGrid").StickersList);

        Shirt("stickers/2", s => s.ShowSticker());
        Shirt("Close", s => s.CloseShirtGrid());
        UnityHost.RunSeconds(0.3f);
        Assert.True(O["home"].activeSelf && O["levelcomplete"].activeSelf && O["particles"].activeSelf);
        Assert.False(O["tabs"].activeSelf || O["Close"].activeSelf);
        Assert.Equal(new Vector2(-58, -58), C<RectTransform>("home").anchoredPosition);
        Assert.Equal(new Vector3(152, -113, 0), shirt.localPosition);
        sticker = shirt.GetChild(1).gameObject;
        Assert.Null(sticker.GetComponent<DragSticker>());
        Assert.Equal("face3", C<SpriteRenderer>("kid_face").sprite.name);
        Assert.Empty(UnityHost.Errors);
    }

    // ---- J47: syrup making ----

    static void SyrupScene()
    {
        UnityHost.RegisterScene("Level3", () =>
        {
            UnityHost.MainCamera();
            Face("DK_level 3 girl_face sad");
            Type[] tappable = { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(Animator), typeof(SyrupMakingMiniGame) };
            At("icon_bottle", new Vector3(3, -4, 0), null, true, tappable);
            // The filled bottle is a bottle icon too: the girl smiles when it shows.
            At("icon_bottle", new Vector3(3, -4, 0), N("bottlefilled", false), true, typeof(SpriteRenderer), typeof(SyrupMakingMiniGame));
            N("blackbg", true);
            GameObject root = N("syrupminigame", false);
            At("grid", Vector3.zero, root, true, typeof(Animator));
            At("jar", new Vector3(0, -1, 0), root, true, typeof(SpriteRenderer), typeof(EdgeCollider2D), typeof(AudioSource), typeof(Animator), typeof(SyrupMakingMiniGame));
            List<Sprite> ingredients = Sprites("ingredient", 6);
            for (int i = 1; i <= 6; i++)
            {
                GameObject item = At(i.ToString(), new Vector3(-4.2f + 1.2f * i, 3, 0), root, true);
                At("particle", Vector3.zero, item, true, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = ingredients[i - 1];
                item.tag = "vegetable";
                foreach (Type t in tappable.Where(t => t != typeof(Animator)))
                    item.AddComponent(t);
                item.GetComponent<SpriteRenderer>().sprite = ingredients[i - 1];
            }
            for (int i = 1; i <= 3; i++)
                At("bar" + i, new Vector3(-2 + i, 4.5f, 0), root, true, typeof(SpriteRenderer));
            GameObject spoon = At("jar_spoon", new Vector3(2.5f, -1, 0), root, true, tappable);
            spoon.tag = "vegetable";
            spoon.GetComponent<Animator>().enabled = false;
            spoon.GetComponent<BoxCollider2D>().enabled = false;
            spoon.GetComponent<BoxCollider2D>().isTrigger = true;
            At("spoonmove", Vector3.zero, root, false, typeof(JarSpoonMove)).GetComponent<JarSpoonMove>().jarspoonanimation = At("spoonstir", Vector3.zero, root, false);
            At("syrup", Vector3.zero, root, false);
            At("drops", Vector3.zero, root, false);
            At("cap2", Vector3.zero, root, false);
            At("bottleempty", Vector3.zero, root, true);
            GameObject cap = At("cap", new Vector3(3, -2, 0), root, true, typeof(Animator), typeof(CCMoveTo));
            cap.GetComponent<CCMoveTo>().create(new Vector3(4, -1, 0), 0.5f, false);
            CCScaleTo fill = At("fill", new Vector3(3, -3, 0), root, true, typeof(CCScaleTo)).GetComponent<CCScaleTo>();
            fill.transform.localScale = new Vector3(1, 0, 1);
            fill.create(Vector3.one, 0.5f);
            foreach (Behaviour b in new Behaviour[] { cap.GetComponent<Animator>(), cap.GetComponent<CCMoveTo>(), fill })
                b.enabled = false;
            MoveHandForever hand = At("hand", Vector3.zero, root, false, typeof(MoveHandForever)).GetComponent<MoveHandForever>();
            hand.endpoint = new Vector3(0, -1, 0);
            hand.time = 0.5f;
            At("close", new Vector3(4, 4.5f, 0), root, true, typeof(BoxCollider2D), typeof(AudioSource), typeof(SyrupMakingMiniGame));

            GameObject pieces = UnityHost.Prefab("onionparticle");
            GameObject piece = At("onion_piece", Vector3.zero, pieces, true, typeof(SpriteRenderer), typeof(AudioSource), typeof(MoveHandForever));
            piece.GetComponent<MoveHandForever>().endpoint = new Vector3(0, -1, 0);
            piece.GetComponent<MoveHandForever>().time = 0.5f;
            GameObject splash = UnityHost.Prefab("splash");
            splash.AddComponent<SpriteRenderer>();
            foreach (GameObject go in O.Values.Where(g => g && g.GetComponent<SyrupMakingMiniGame>() != null).ToList())
            {
                SyrupMakingMiniGame g = go.GetComponent<SyrupMakingMiniGame>();
                g.IngredientsList = ingredients;
                g.VegetableParticles = new List<GameObject> { pieces, splash };
                g.VegetabelsList = Enumerable.Range(1, 6).Select(i => O["syrupminigame/" + i]).ToList();
                g.BarVegetables = Enumerable.Range(1, 3).Select(i => O["syrupminigame/bar" + i]).ToList();
                g.JARSPOONANIMATION = O["syrupminigame/spoonstir"];
                g.JARSPOONMOVEANIMATION = O["syrupminigame/spoonmove"];
                g.JarSyrupbAnimatoin = O["syrupminigame/syrup"];
                g.JARSPOON = spoon;
                g.EmptySyrupBottleCap = cap;
                g.JarDrops = O["syrupminigame/drops"];
                g.EmptySyrupBottleFill = fill.gameObject;
                g.EmptySyrupBottleCap2 = O["syrupminigame/cap2"];
                g.syrupminigame = root;
                g.syrupminigamegrid = O["syrupminigame/grid"];
                g.gridcloseanimtion = new RuntimeAnimatorController();
                g.bottlefilled = O["bottlefilled"];
                g.bottleempty = O["syrupminigame/bottleempty"];
                g.handforvegetable = hand.gameObject;
                g.blackbg = O["blackbg"];
            }
        });
        UnityHost.LoadFirstScene("Level3");
        UnityHost.Step();
    }

    static GameObject Syrup(string name) { return O["syrupminigame/" + name]; }

    [Fact]
    public void ThreeRecipeItemsAndTheSpoonMakeSyrupAndTheGirlSmiles()
    {
        SyrupScene();
        UnityHost.RunSeconds(1.5f);
        Assert.Equal("face1", C<SpriteRenderer>("DK_level 3 girl_face sad").sprite.name);
        UnityHost.Tap(O["icon_bottle"]);
        Assert.True(C<Animator>("icon_bottle").enabled);
        UnityHost.RunSeconds(2.6f);
        Assert.True(O["syrupminigame"].activeSelf && Syrup("hand").activeSelf);

        List<Sprite> recipe = Enumerable.Range(1, 3).Select(i => Syrup("bar" + i).GetComponent<SpriteRenderer>().sprite).ToList();
        List<GameObject> items = Enumerable.Range(1, 6).Select(i => Syrup(i.ToString())).ToList();
        GameObject wrong = items.First(g => !recipe.Contains(g.GetComponent<SpriteRenderer>().sprite));
        Vector3 jar = Syrup("jar").transform.position;
        UnityHost.Drag(wrong, jar);
        Assert.False(Syrup("hand").activeSelf);
        Assert.True(wrong.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(GameObject.Find("onion_piece"));
        foreach (Sprite sprite in recipe)
        {
            GameObject item = items.First(g => g.GetComponent<SpriteRenderer>().sprite == sprite);
            UnityHost.Drag(item, jar);
            Assert.False(item.GetComponent<SpriteRenderer>().enabled);
            Assert.NotNull(GameObject.Find("onion_piece"));
            Assert.Equal(0.35f, Syrup("bar" + (recipe.IndexOf(sprite) + 1)).GetComponent<SpriteRenderer>().color.a);
            UnityHost.RunSeconds(3.1f);
            Assert.True(item.GetComponent<SpriteRenderer>().enabled);
        }
        Assert.True(Syrup("jar_spoon").GetComponent<Animator>().enabled);

        UnityHost.Drag(Syrup("jar_spoon"), jar);
        Assert.False(Syrup("jar_spoon").activeSelf);
        Assert.True(Syrup("syrup").activeSelf);
        UnityHost.RunSeconds(0.6f);
        Assert.True(Syrup("spoonstir").activeSelf);
        UnityHost.RunSeconds(4.6f);
        Assert.False(Syrup("spoonstir").activeSelf);
        Assert.True(Syrup("jar").GetComponent<Animator>().enabled && Syrup("cap").GetComponent<Animator>().enabled);
        UnityHost.RunSeconds(1.5f);
        Assert.Equal(new Vector3(4, -1, 0), Syrup("cap").transform.position);
        Assert.True(Syrup("drops").activeSelf);
        UnityHost.RunSeconds(4.1f);
        Assert.True(O["bottlefilled"].activeSelf && Syrup("cap2").activeSelf);
        Assert.False(O["blackbg"].activeSelf || Syrup("bottleempty").activeSelf || Syrup("cap").activeSelf);
        Assert.NotNull(Syrup("grid").GetComponent<Animator>().runtimeAnimatorController);
        Assert.Equal("face3", C<SpriteRenderer>("DK_level 3 girl_face sad").sprite.name);
        UnityHost.RunSeconds(1);
        Assert.True(O["syrupminigame"] == null);
        Assert.Empty(UnityHost.Errors);
    }

    // ---- J48: toys ----

    [Fact]
    public void SixToysInTheirBoxesFadeToTheBackScene()
    {
        string[][] boxes = { new[] { "car", "ball", "doll" }, new[] { "bear", "drum", "duck" } };
        UnityHost.RegisterScene("toyminigame", () =>
        {
            UnityHost.MainCamera();
            for (int b = 0; b < 2; b++)
            {
                GameObject box = N("box" + b, true, typeof(AudioSource), typeof(BoxCollider2D), typeof(ToysMinigame));
                box.transform.position = new Vector3(b * 4 - 2, -3, 0);
                box.GetComponent<BoxCollider2D>().size = new Vector2(2.5f, 1.5f);
                box.GetComponent<BoxCollider2D>().isTrigger = true;
                for (int i = 0; i < 3; i++)
                {
                    At(boxes[b][i], box.transform.position + new Vector3(i * 0.8f - 0.8f, 0, 0), box, true).transform.localScale = Vector3.one * 0.5f;
                    GameObject toy = At(boxes[b][i], new Vector3(b * 4 - 3 + i, 3, 0), null, true, typeof(SpriteRenderer), typeof(AudioSource), typeof(DragScript));
                    toy.GetComponent<SpriteRenderer>().sprite = UnityHost.Sprite(toy.name);
                    toy.AddComponent<BoxCollider2D>();
                    toy.GetComponent<DragScript>().isdragging = true;
                }
            }
        });
        UnityHost.LoadFirstScene("toyminigame");
        UnityHost.Step();

        for (int b = 0; b < 2; b++)
            foreach (string name in boxes[b])
            {
                // The toy follows the finger up and left of it.
                UnityHost.Drag(O[name], O["box" + b].transform.position + new Vector3(0.3f, -0.3f, 0));
                Assert.Null(O[name].GetComponent<DragScript>());
            }
        UnityHost.RunSeconds(1.9f);
        Assert.Equal("toyminigame", SceneManager.GetActiveScene().name);
        for (int b = 0; b < 2; b++)
            foreach (string name in boxes[b])
            {
                Assert.InRange(Vector2.Distance(O[name].transform.position, O["box" + b + "/" + name].transform.position), 0f, 0.1f);
                Assert.InRange(O[name].transform.localScale.x, 0.5f, 0.6f);
            }
        UnityHost.RunSeconds(1.2f);
        Assert.Equal("toyminigambackscene", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }
}
