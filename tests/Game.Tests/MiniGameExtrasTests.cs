/*
 * Covers mini-game behaviour that depends on whether play started at the map stop, the pause panel
 * scripts, and the shirt, syrup and toy mini-games. Builders create objects through N and At,
 * which record each one in the static O dictionary under its name. Wire then copies those objects
 * into the same-named public fields of a component, as the Inspector would. A later object with a
 * name replaces the earlier entry, and O is never cleared, so entries from past scenes stay until
 * a name is built again. Dispose sets the map stop's static entry point back after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

// Issue 11: the mini-games' HUD and result by entry point, the pause panel, and the shirt, syrup
// and toy mini-games.
public class MiniGameExtrasTests : GameTest, IDisposable
{
    // The scene's objects by name (the last one made under a name).
    static readonly Dictionary<string, GameObject> O = new Dictionary<string, GameObject>();
    /// <summary>
    /// Incremented by each run of a pause scene builder, so the restart check can tell the scene
    /// was built again.
    /// </summary>
    static int builds;

    // The entry point is static: the next test starts from the game's default again.
    public void Dispose() { MiniGameDOScritp.mapCount = 4; }

    /// <summary>
    /// Shorthand for At at the origin with no parent.
    /// </summary>
    static GameObject N(string name, bool active = true, params Type[] types) { return At(name, 0, 0, null, active, types); }

    /// <summary>
    /// Parenting happens before SetActive, and an object made inactive keeps activeSelf false even
    /// under an active parent. The assignment both records the object in O, replacing any earlier
    /// one of that name, and returns it.
    /// </summary>
    static GameObject At(string name, float x, float y, GameObject parent, bool active, params Type[] types)
    {
        GameObject go = Make(name, new Vector3(x, y, 0), types);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return O[name] = go;
    }

    /// <summary>
    /// Names are split on single spaces, so a name containing a space must be made with N instead,
    /// as Face does.
    /// </summary>
    static void Objs(string names, bool active, params Type[] types)
    {
        foreach (string name in names.Split(' '))
            N(name, active, types);
    }

    // The Inspector's part: each object or component field gets the scene object of its name.
    static T Wire<T>(GameObject go) where T : Component
    {
        T script = go.GetComponent<T>();
        GameObject v;
        // GetFields returns public fields only, matched by exact name. The v test uses Unity's
        // bool conversion, so an entry destroyed with an earlier scene is skipped. A GameObject
        // field gets the object; any other field gets the first component on it assignable to the
        // field type, or null if there is none, which overwrites the field.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (O.TryGetValue(f.Name, out v) && v)
                f.SetValue(script, f.FieldType == typeof(GameObject) ? v : (object)v.GetComponents<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType));
        return script;
    }

    /// <summary>
    /// The dictionary indexer throws if no object of that name was made.
    /// </summary>
    static T C<T>(string name) { return O[name].GetComponent<T>(); }

    /// <summary>
    /// activeSelf ignores parents, so an object counts as on even while its parent is inactive.
    /// </summary>
    static bool On(params string[] names) { return names.All(n => O[n].activeSelf); }

    /// <summary>
    /// Names run from 1: Sprites("face", 3) asks for face1, face2 and face3, the names the tests
    /// compare against.
    /// </summary>
    static List<Sprite> Sprites(string name, int n) { return Enumerable.Range(1, n).Select(i => UnityHost.Sprite(name + i)).ToList(); }

    /// <summary>
    /// The click goes through ClickButton on the button object. The call runs on the component
    /// found under script, or under the button's own name when none is given; Shirt uses this to
    /// send every shirt button to ShirtGrid.
    /// </summary>
    static void Click<T>(string button, Action<T> call, string script = null) { ClickButton(O[button], () => call(C<T>(script ?? button))); }

    /// <summary>
    /// Three expressions: the tests expect face1 at the start and face3 once a mini-game ends.
    /// </summary>
    static void Face(string name) { N(name, true, typeof(SpriteRenderer), typeof(AudioSource), typeof(CharacterExpressions)).GetComponent<CharacterExpressions>().ExpressionSprtList = Sprites("face", 3); }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    // ---- J44: entry point ----

    static void MapStop()
    {
        Objs("1Ena 2Ena 3Ena 4Ena 5Ena MgEna", true, typeof(Button));
        Objs("arrowButton amb1", true, typeof(Image), typeof(SpriteRenderer));
        Objs("bg dialouge", false);
        Wire<MiniGameDOScritp>(N("MgStop", true, typeof(Button), typeof(Image), typeof(AudioSource), typeof(MiniGameDOScritp)));
    }

    static void FlappyHud()
    {
        // Both HUDs start active so the test sees FraceControl turn off the one that does not
        // match the entry point.
        Objs("hudWithScore hudWithoutScore", true);
        Objs("dialouge bg", false);
        Wire<FraceControl>(N("HudControl", true, typeof(FraceControl)));
    }

    static void CarRacing()
    {
        MainCamera();
        N("AdmobInterstialLoader", true, typeof(AdmobIntersitialLoader));
        Objs("background timetext scoretext starsearned timeoverdialogue timeoverclock timetickSound timeoverSound", true, typeof(SpriteRenderer), typeof(Text), typeof(AudioSource));
        Objs("finalscore blackbg finaldialogue finaldialogue2 donebtn", false, typeof(Text));
        // Chained assignment gives all three car fields the same sprite.
        CarRacingMiniGame c = Wire<CarRacingMiniGame>(N("CarRacing", true, typeof(CarRacingMiniGame)));
        c.playercarsprt = c.hudlayer_mainmenu_sprt = c.hudlayersprite = UnityHost.Sprite("car");
        c.CarSpritesArr = Sprites("traffic", 4);
        c.CarSpawnPointArr = new List<Vector2> { new Vector2(-1.7f, 7), new Vector2(0, 7), new Vector2(1.7f, 7) };
        // A timeallowed of 1 lets the race end within the test's 3.5 s wait.
        c.timeallowed = 1;
    }

    [Fact]
    public void MainMenuAndMapStopShowTheirOwnHudAndResult()
    {
        RegisterScene("Map", MapStop);
        RegisterScene("FlyB", FlappyHud);
        RegisterScene("carracing", CarRacing);
        MiniGameDOScritp.mapCount = 4;
        // The menu case runs first. Opening the map stop changes the static entry point, which
        // only Dispose sets back, so running the map case first would carry into the menu case.
        foreach (bool fromMap in new[] { false, true })
        {
            if (fromMap)
            {
                LoadFirstScene("Map");
                Step();
                // MGameDOpen opens the dialogue, after which the following mini-games show their
                // map-stop HUD and result.
                Click<MiniGameDOScritp>("MgStop", s => s.MGameDOpen());
                Assert.True(On("dialouge"));
            }
            LoadFirstScene("FlyB");
            Step();
            // From the map the score HUD shows; from the menu, the one without a score.
            Assert.Equal(fromMap, On("hudWithScore"));
            Assert.Equal(!fromMap, On("hudWithoutScore"));

            LoadFirstScene("carracing");
            RunSeconds(3.5f);
            Assert.True(On("finalscore", "blackbg"));
            // Both paths show the final score and black background. finaldialogue and donebtn
            // appear only from the map, and finaldialogue2 only from the menu.
            Assert.Equal(fromMap, On("finaldialogue", "donebtn"));
            Assert.Equal(!fromMap, On("finaldialogue2"));
        }
        Assert.Empty(Errors);
    }

    // ---- J45: pause panel ----

    static void PauseScene(string name)
    {
        // The builder counts its runs in builds; the paused panel and its bG-1 background start
        // inactive.
        RegisterScene(name, () =>
        {
            builds++;
            GameObject panel = N("paused", false), bg = N("bG-1", false);
            PauseButtonScipt p = N("PauseButton", true, typeof(PauseButtonScipt)).GetComponent<PauseButtonScipt>();
            PauseGameScript g = N("PauseG", true, typeof(PauseGameScript)).GetComponent<PauseGameScript>();
            // Chained assignments hand one panel and one background to PauseButtonScipt,
            // PauseGameScript and PauseScript alike, so whichever script pauses, the same objects
            // show.
            p.dialouge = g.pasue = panel;
            p.bg = g.bG = N("PauseS", true, typeof(PauseScript)).GetComponent<PauseScript>().bG = bg;
            // Panel carries every exit script; TickScript's SceneName makes GameStart load
            // MiniGamesD2.
            N("Panel", true, typeof(ResumeScript), typeof(RestartScript), typeof(QuitGame), typeof(LevelBAckM), typeof(TickScript)).GetComponent<TickScript>().SceneName = "MiniGamesD2";
        });
        LoadFirstScene(name);
        Step();
    }

    [Fact]
    public void PauseFreezesResumeRunsRestartReloadsQuitLeaves()
    {
        PauseScene("FlyB");
        Click<PauseButtonScipt>("PauseButton", p => p.GamePause());
        // With time frozen, a second of steps leaves Time.time where it was; after resume, the
        // next second advances it by about one.
        float t = Time.time;
        RunSeconds(1);
        Assert.True(Time.time == t && On("paused", "bG-1"));
        Click<ResumeScript>("Panel", r => r.GameR());
        Assert.False(On("paused") || On("bG-1"));
        RunSeconds(1);
        Assert.InRange(Time.time - t, 0.99f, 1.01f);

        // PauseGameScript's Escape shows the panel and freezes time, as PauseScript does.
        PressKey(KeyCode.Escape);
        Assert.True(On("paused") && Time.timeScale == 0f);
        Click<ResumeScript>("Panel", r => r.GameR());
        Click<PauseScript>("PauseS", p => p.gamePause());
        Assert.Equal(0f, Time.timeScale);
        // Restart must rebuild the scene exactly once, with the panel back to inactive and time
        // running again.
        int before = builds;
        Click<RestartScript>("Panel", r => r.GameRestart());
        Step();
        Assert.True(builds == before + 1 && Scene() == "FlyB" && !On("paused") && Time.timeScale == 1f);

        Click<PauseButtonScipt>("PauseButton", p => p.GamePause());
        Click<QuitGame>("Panel", q => q.GameEnd());
        Step();
        Assert.True(Scene() == "MiniGamesD" && Time.timeScale == 1f);
        // Each pair is an exit method and the scene it should load. Fruits is rebuilt every round,
        // so O["Panel"] points at the new panel.
        foreach (var (leave, scene) in new (Action<GameObject>, string)[] {
            (b => b.GetComponent<RestartScript>().QuitGame(), "MiniGamesD"),
            (b => b.GetComponent<LevelBAckM>().Back(), "MiniGamesD"),
            (b => b.GetComponent<TickScript>().GameStart(), "MiniGamesD2"),
            (b => b.GetComponent<ResumeScript>().ResetL(), "Level1") })
        {
            // Each leaves the paused game at normal speed.
            PauseScene("Fruits");
            Click<PauseButtonScipt>("PauseButton", p => p.GamePause());
            ClickButton(O["Panel"], () => leave(O["Panel"]));
            Step();
            Assert.True(Scene() == scene && Time.timeScale == 1f);
        }

        // FraceControl's Escape opens its quit dialog and freezes time.
        RegisterScene("FlyB", FlappyHud);
        LoadFirstScene("FlyB");
        PressKey(KeyCode.Escape);
        Assert.True(On("dialouge", "bg") && Time.timeScale == 0f);
        Assert.Empty(Errors);
    }

    // ---- J46: shirt dress-up ----

    static void ShirtGrid()
    {
        MainCamera();
        // PatternSelected is made as a child of ShirtSelected, so it is child 0 and stickers added
        // to the shirt come after it.
        At("PatternSelected", 0, 1, At("ShirtSelected", 0, 1, null, true, typeof(RectTransform), typeof(Image)), true, typeof(Image));
        Objs("Shirtsscrollview tabs Bin Close", true);
        Objs("Patternsscrollview Stickersscrollview LevelCompleteParticle LevelCompleteObj InappStore", false);
        N("homebtn", true, typeof(RectTransform));
        Face("FaceExpressionObj");
        ShirtMiniGame s = Wire<ShirtMiniGame>(N("ShirtGrid", true, typeof(AudioSource), typeof(ShirtMiniGame)));
        s.ShirtSprtList = Sprites("shirt", 3);
        s.PatternsSprtList = Sprites("pattern", 3);
        // The same prefab fills all three sticker slots.
        GameObject sticker = Prefab("sticker");
        foreach (Type t in new[] { typeof(RectTransform), typeof(Image), typeof(BoxCollider2D), typeof(DragSticker) })
            sticker.AddComponent(t);
        s.StickersPrefabList = new List<GameObject> { sticker, sticker, sticker };
        // Item buttons "1".."3" in each scroll view, each with its lock; the locks start shown.
        s.LockList = new[] { "Shirts", "Patterns", "Stickers" }.SelectMany(view => Enumerable.Range(1, 3).Select(i =>
            At("lock", 0, 0, O[view + i] = At(i.ToString(), 0, 0, O[view + "scrollview"], true, typeof(Button)), true, typeof(Image)))).ToList();
        s.btntoHighLightList = new List<GameObject>();
        // These are hidden when the shirt is closed, as the close step checks for tabs and Close.
        s.Objects_toHide_List = new List<GameObject> { O["tabs"], O["Close"], O["Bin"] };
    }

    static void Shirt(string button, Action<ShirtMiniGame> call) { Click(button, call, "ShirtGrid"); }

    [Fact]
    public void ShirtPatternAndStickersDressTheShirtAndCloseEndsHappy()
    {
        RegisterScene("Level4", ShirtGrid);
        LoadFirstScene("Level4");
        Step();
        // The home button starts hidden.
        Assert.False(On("homebtn"));
        Shirt("Shirts2", s => s.ShowShirt());
        Assert.Equal("shirt2", C<Image>("ShirtSelected").sprite.name);

        Shirt("tabs", s => s.ShowPatternsScrollView());
        Assert.True(On("Patternsscrollview") && !On("Shirtsscrollview"));
        Shirt("Patterns3", s => s.ShowPattern());
        Assert.Equal("pattern3", C<Image>("PatternSelected").sprite.name);

        Shirt("tabs", s => s.ShowStickersScrollView());
        Shirt("Stickers1", s => s.ShowSticker());
        Shirt("Stickers3", s => s.ShowSticker());
        Transform shirt = O["ShirtSelected"].transform;
        // Child 2 is the second sticker added, from Stickers3, after the pattern at 0 and the
        // first sticker at 1.
        GameObject sticker = shirt.GetChild(2).gameObject;
        Drag(sticker, new Vector3(1.5f, 2, 0));
        Assert.Equal(new Vector3(1.5f, 2, 0), sticker.transform.position);

        Shirt("Bin", s => s.RecyleBinBtn());
        RunSeconds(0.3f);
        // The bin removes both stickers within 0.3 s, leaving only the pattern, and turns the
        // pattern image off.
        Assert.Equal(1, shirt.childCount);
        Assert.False(C<Image>("PatternSelected").enabled);

        Shirt("Stickers2", s => s.ShowSticker());
        Shirt("Close", s => s.CloseShirtGrid());
        RunSeconds(0.3f);
        // Closing leaves the new sticker at child 1 without its drag script, moves the shirt and
        // home button to fixed places and shows the happy face.
        Assert.True(On("homebtn", "LevelCompleteObj", "LevelCompleteParticle") && !On("tabs") && !On("Close"));
        Assert.Equal(new Vector2(-58, -58), C<RectTransform>("homebtn").anchoredPosition);
        Assert.Equal(new Vector3(152, -113, 0), shirt.localPosition);
        Assert.Null(shirt.GetChild(1).GetComponent<DragSticker>());
        Assert.Equal("face3", C<SpriteRenderer>("FaceExpressionObj").sprite.name);
        Assert.Empty(Errors);
    }

    // ---- J47: syrup making ----

    static void SyrupLevel()
    {
        MainCamera();
        Face("DK_level 3 girl_face sad");
        Type[] tappable = { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(Animator), typeof(SyrupMakingMiniGame) };
        // The filled bottle is a bottle icon too: the girl smiles when it shows.
        At("icon_bottle", 3, -4, N("bottlefilled", false), true, typeof(SyrupMakingMiniGame));
        At("icon_bottle", 3, -4, null, true, tappable);
        N("blackbg");
        GameObject root = N("syrupminigame", false);
        At("jar", 0, -1, root, true, typeof(EdgeCollider2D), typeof(AudioSource), typeof(Animator), typeof(SyrupMakingMiniGame));
        List<Sprite> ingredients = Sprites("ingredient", 6);
        for (int i = 1; i <= 6; i++)
        {
            // Items sit at x = 1.2i - 4.2, from -3 for item 1 to 3 for item 6, and bars at x = i -
            // 2.
            GameObject item = At(i.ToString(), 1.2f * i - 4.2f, 3, root, true, tappable);
            At("particle", 0, 0, item, true, typeof(SpriteRenderer));
            item.tag = "vegetable";
            item.GetComponent<SpriteRenderer>().sprite = ingredients[i - 1];
            At("bar" + i, i - 2, 4.5f, root, true, typeof(SpriteRenderer));
        }
        GameObject spoon = At("jar_spoon", 2.5f, -1, root, true, tappable);
        spoon.tag = "vegetable";
        spoon.GetComponent<BoxCollider2D>().isTrigger = true;
        // The move object holds the spoon animation object; both start inactive.
        At("JARSPOONMOVEANIMATION", 0, 0, root, false, typeof(JarSpoonMove)).GetComponent<JarSpoonMove>().jarspoonanimation = At("JARSPOONANIMATION", 0, 0, root, false);
        foreach (string name in new[] { "JarSyrupbAnimatoin", "JarDrops", "EmptySyrupBottleCap2", "bottleempty" })
            At(name, 0, 0, root, name == "bottleempty");
        At("syrupminigamegrid", 0, 0, root, true, typeof(Animator));
        CCMoveTo cap = At("EmptySyrupBottleCap", 3, -2, root, true, typeof(Animator), typeof(CCMoveTo)).GetComponent<CCMoveTo>();
        // The cap is set to move to (4, -1) over 0.5 s, and the fill to grow to full scale. The
        // fill's y scale starts at 0 after create, and both stay disabled with the spoon until the
        // game turns them on.
        cap.create(new Vector3(4, -1, 0), 0.5f, false);
        CCScaleTo fill = At("EmptySyrupBottleFill", 3, -3, root, true, typeof(CCScaleTo)).GetComponent<CCScaleTo>();
        fill.create(Vector3.one, 0.5f);
        fill.transform.localScale = new Vector3(1, 0, 1);
        foreach (Behaviour b in new Behaviour[] { spoon.GetComponent<Animator>(), spoon.GetComponent<BoxCollider2D>(), cap.GetComponent<Animator>(), cap, fill })
            b.enabled = false;
        MoveHandForever hand = At("handforvegetable", 0, 0, root, false, typeof(MoveHandForever)).GetComponent<MoveHandForever>();
        hand.endpoint = new Vector3(0, -1, 0);
        hand.time = 0.5f;
        GameObject pieces = Prefab("onionparticle");
        At("onion_piece", 0, 0, pieces, true, typeof(SpriteRenderer));
        // The g check drops entries destroyed with earlier scenes, and every remaining
        // SyrupMakingMiniGame gets the same lists. Only the first three bars form BarVegetables.
        foreach (GameObject go in O.Values.Where(g => g && g.GetComponent<SyrupMakingMiniGame>() != null).ToList())
        {
            SyrupMakingMiniGame g = Wire<SyrupMakingMiniGame>(go);
            g.IngredientsList = ingredients;
            g.VegetableParticles = new List<GameObject> { pieces };
            g.VegetabelsList = Enumerable.Range(1, 6).Select(i => O[i.ToString()]).ToList();
            g.BarVegetables = Enumerable.Range(1, 3).Select(i => O["bar" + i]).ToList();
            g.JARSPOON = spoon;
            g.gridcloseanimtion = new RuntimeAnimatorController();
        }
    }

    static SpriteRenderer R(string name) { return C<SpriteRenderer>(name); }

    [Fact]
    public void ThreeRecipeItemsAndTheSpoonMakeSyrupAndTheGirlSmiles()
    {
        RegisterScene("Level3", SyrupLevel);
        LoadFirstScene("Level3");
        RunSeconds(1.5f);
        SpriteRenderer face = R("DK_level 3 girl_face sad");
        Assert.Equal("face1", face.sprite.name);
        Tap(O["icon_bottle"]);
        RunSeconds(2.6f);
        Assert.True(On("syrupminigame", "handforvegetable"));

        // The recipe bar shows the three items the jar takes; the others are refused.
        List<string> recipe = Enumerable.Range(1, 3).Select(i => R("bar" + i).sprite.name.Substring("ingredient".Length)).ToList();
        // Bar sprite names like "ingredient4" give item "4"; the wrong item is the lowest digit
        // not in the recipe.
        string wrong = "123456".Select(c => c.ToString()).First(i => !recipe.Contains(i));
        Vector3 jar = O["jar"].transform.position;
        Drag(O[wrong], jar);
        // A refused item keeps its renderer on, hides the hand and makes no pieces.
        Assert.True(!On("handforvegetable") && R(wrong).enabled && GameObject.Find("onion_piece") == null);
        for (int i = 0; i < 3; i++)
        {
            Drag(O[recipe[i]], jar);
            // Each accepted item hides, pieces appear and its bar fades to 0.35 alpha; 3.1 s lets
            // the drop finish before the next.
            Assert.True(!R(recipe[i]).enabled && GameObject.Find("onion_piece") != null && R("bar" + (i + 1)).color.a == 0.35f);
            RunSeconds(3.1f);
        }
        // After three items the spoon's Animator is turned on.
        Assert.True(C<Animator>("jar_spoon").enabled);

        // Timed from the spoon drop: the syrup animation shows at once and the spoon animation by
        // 0.6 s. The jar and cap animators run by 5.2 s, and the cap reaches its target with drops
        // and fill by 6.7 s. The filled bottle and smiling face come by 10.8 s.
        Drag(O["jar_spoon"], jar);
        Assert.True(!On("jar_spoon") && On("JarSyrupbAnimatoin"));
        RunSeconds(0.6f);
        Assert.True(On("JARSPOONANIMATION"));
        RunSeconds(4.6f);
        Assert.True(!On("JARSPOONANIMATION") && C<Animator>("jar").enabled && C<Animator>("EmptySyrupBottleCap").enabled);
        RunSeconds(1.5f);
        Assert.Equal(new Vector3(4, -1, 0), O["EmptySyrupBottleCap"].transform.position);
        Assert.True(On("JarDrops") && O["EmptySyrupBottleFill"].transform.localScale.y > 0.1f);
        RunSeconds(4.1f);
        Assert.True(On("bottlefilled", "EmptySyrupBottleCap2") && !On("blackbg") && !On("bottleempty") && !On("EmptySyrupBottleCap"));
        Assert.NotNull(C<Animator>("syrupminigamegrid").runtimeAnimatorController);
        Assert.Equal("face3", face.sprite.name);
        RunSeconds(1);
        // Unity's equality makes the destroyed syrup root compare equal to null a second later.
        Assert.True(O["syrupminigame"] == null);
        Assert.Empty(Errors);
    }

    // ---- J48: toys ----

    [Fact]
    public void SixToysInTheirBoxesFadeToTheBackScene()
    {
        // Three toys per box; each toy's slot exists only in its own box.
        string[][] boxes = { new[] { "car", "ball", "doll" }, new[] { "bear", "drum", "duck" } };
        RegisterScene("toyminigame", () =>
        {
            MainCamera();
            for (int b = 0; b < 2; b++)
            {
                GameObject box = At("box" + b, b * 4 - 2, -3, null, true, typeof(AudioSource), typeof(BoxCollider2D), typeof(ToysMinigame));
                box.GetComponent<BoxCollider2D>().size = new Vector2(2.5f, 1.5f);
                box.GetComponent<BoxCollider2D>().isTrigger = true;
                for (int i = 0; i < 3; i++)
                {
                    // A slot in the box, named as its toy, and the toy.
                    At(boxes[b][i], b * 4 - 2.8f + i * 0.8f, -3, box, true).transform.localScale = Vector3.one * 0.5f;
                    At(boxes[b][i], b * 4 - 3 + i, 3, null, true, typeof(AudioSource), typeof(BoxCollider2D), typeof(DragScript)).GetComponent<DragScript>().isdragging = true;
                }
            }
        });
        LoadFirstScene("toyminigame");
        Step();
        // A toy dropped on the edge of the other box has no slot there and stays to be dragged again.
        Drag(O["car"], O["box1"].transform.position + new Vector3(0.3f, 0.8f, 0));
        Assert.NotNull(O["car"].GetComponent<DragScript>());

        for (int b = 0; b < 2; b++)
            foreach (string name in boxes[b])
            {
                // The toy follows the finger up and left of it.
                Drag(O[name], O["box" + b].transform.position + new Vector3(0.3f, -0.3f, 0));
                // A toy dropped into its own box loses its DragScript at once.
                Assert.Null(O[name].GetComponent<DragScript>());
            }
        // Within 1.9 s the toys snap to their slots and shrink to about the slot's 0.5 scale while
        // the scene stays. By 3.1 s the game has moved on to the back scene.
        RunSeconds(1.9f);
        Assert.Equal("toyminigame", Scene());
        for (int b = 0; b < 2; b++)
            foreach (string name in boxes[b])
            {
                Assert.InRange(Vector2.Distance(O[name].transform.position, O["box" + b].transform.Find(name).position), 0f, 0.1f);
                Assert.InRange(O[name].transform.localScale.x, 0.5f, 0.6f);
            }
        RunSeconds(1.2f);
        Assert.Equal("toyminigambackscene", Scene());
        Assert.Empty(Errors);
    }
}
