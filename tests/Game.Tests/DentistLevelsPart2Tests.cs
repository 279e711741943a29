using System;
using System.Collections.Generic;
using System.Linq;
using MobileNativePopups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Dentist levels 3 to 5 and their mini-games (jobs J18-J24), played through the game's own scripts.
public class DentistLevelsPart2Tests : GameTest, IDisposable
{
    public void Dispose() { System.IO.File.AppendAllText("/tmp/errs.txt", "=====\n" + string.Join("\n", UnityHost.Errors) + "\n"); }
    static readonly Type SR = typeof(SpriteRenderer), BC = typeof(BoxCollider2D), AS = typeof(AudioSource), AN = typeof(Animator), PS = typeof(ParticleSystem);
    static GameObject tools, star;

    public DentistLevelsPart2Tests()
    {
        // What the game resets when a level is left (LevelCompleteDialogue, HombtnScript).
        Level3.Loaddefaultvalues();
        Level4.Loaddefaultvalues();
        Level9.Loaddefaultvalues();
        ToothPasteMinigame.flagrotatecap = true;
    }

    // A scene object at (x, y) under its parent, with a placeholder sprite named after it.
    static GameObject O(string name, GameObject parent, float x, float y, params Type[] types)
    {
        GameObject go = Make(name, Vector3.zero, types);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y);
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
            sr.sprite = UnityHost.Sprite(name);
        return go;
    }

    static GameObject Set(GameObject go, string tag = null, bool trigger = false, bool shown = true)
    {
        if (tag != null)
            go.tag = tag;
        if (trigger)
            go.GetComponent<BoxCollider2D>().isTrigger = true;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
            sr.enabled = shown;
        return go;
    }

    static void Wire(GameObject go, string field, object value)
    {
        MonoBehaviour mb = go.GetComponent<MonoBehaviour>();
        mb.GetType().GetField(field).SetValue(mb, value);
    }

    // A tool's small contact point, behind the tool so that presses reach the tool.
    static GameObject Edge(GameObject parent, string name, string tag, params Type[] more)
    {
        GameObject go = O(name, parent, 0, 0, new[] { BC }.Concat(more).ToArray());
        go.transform.localPosition = new Vector3(0, 0, 0.5f);
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        go.tag = tag;
        return go;
    }

    // A tool on the bar: idle sprite and collider, the drag sprite (child 0) and other parts, then its star.
    static GameObject Tool(string name, float x, params string[] parts)
    {
        GameObject tool = O(name, tools, x, -4, SR, BC, AS, AN, typeof(DragScript), typeof(Staranimation));
        foreach (string part in parts)
            Set(O(part, tool, 0, 0, SR, AS), shown: false);
        Staranimation s = tool.GetComponent<Staranimation>();
        s.starobj = O("star", tool, 0, 0, SR, AS);
        s.endpoint = tool.transform.position;
        s.enabled = false;
        return tool;
    }

    static GameObject Tools(string name) { return tools.transform.Find(name).gameObject; }

    static bool Done(GameObject tool) { return tool.GetComponent<Staranimation>().enabled; }

    static List<Transform> Kids(string name) { return GameObject.Find(name).transform.Cast<Transform>().ToList(); }

    static Sprite Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite; }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

    // What every dentist level holds: camera, banner, colliders manager, task counter, the tools bar.
    static void Load(string level, int tasks, Action build)
    {
        UnityHost.RegisterScene(level, () =>
        {
            UnityHost.MainCamera();
            O("admob-banner_bg", null, 0, 4.8f, SR);
            CollidersManager colliders = O("collidersmanager", null, 0, 0, typeof(CollidersManager)).GetComponent<CollidersManager>();
            TaskCompleteParticle t = O("taskcompleteparticle", null, 0, 0, typeof(TaskCompleteParticle)).GetComponent<TaskCompleteParticle>();
            t.targettaskcount = tasks;
            t.baloonparticle = UnityHost.Prefab("baloons");
            t.LevelCompletedilogue = O("LevelCompleteDilogue", null, 0, 0);
            t.LevelCompletedilogue.SetActive(false);
            tools = O("tools", null, 0, 0);
            star = UnityHost.Prefab("starparticle");
            build();
            colliders.toolscollidersArr = tools.transform.Cast<Transform>().Select(c => c.GetComponent<BoxCollider2D>()).ToList();
        });
        UnityHost.LoadFirstScene(level);
        UnityHost.Step();
    }

    // Presses the tool and brings it (held `lead` up-left of the finger) to each point, staying `hold` seconds.
    static void Stroke(GameObject tool, float lead, float hold, params Vector3[] points)
    {
        UnityHost.PointerDown(tool.transform.position);
        foreach (Vector3 p in points)
        {
            UnityHost.PointerMove(p + new Vector3(lead, -lead));
            UnityHost.RunSeconds(hold);
        }
        UnityHost.PointerUp();
    }

    // n strokes of the tool into the target and back out, in one hold.
    static void Rub(GameObject tool, GameObject target, int n, float hold = 0)
    {
        Vector3[] inOut = { target.transform.position, tool.transform.position };
        Stroke(tool, 0.3f, hold, Enumerable.Repeat(inOut, n).SelectMany(p => p).ToArray());
    }

    static GameObject Script<T>(GameObject go) where T : MonoBehaviour
    {
        go.AddComponent<T>();
        Wire(go, "starparticle", star);
        return go;
    }

    static void Level3Scene()
    {
        Load("Level3", 4, () =>
        {
            Set(Script<Level3>(O("smokecollider", O("smoke", null, 0, 3.5f), 0, 0, BC, AS)), trigger: true);
            GameObject gums = O("gums", null, 0, 2);
            for (int i = 0; i < 5; i++)
            {
                GameObject gum = Set(Script<Level3>(O("gum dirt", gums, i - 2, 0, SR, BC)), trigger: true);
                O("piecesparticle", gum, 0, 0, PS);
                O("arrow", gum, 0, 0, SR);
            }
            GameObject patches = O("patches", null, 0, 0.5f);
            for (int i = 0; i < 6; i++)
                O("brushparticle", Set(Script<Level3>(O("yellow dirt", patches, i - 2.5f, 0, SR, BC)), "yellowdirt", true), 0, 0, PS);
            Set(Script<Level3>(O("tongue_dirst", null, 0, -1.5f, SR, BC, AS)), trigger: true);
            GameObject spray = Tool("mouth freshener spray_panel", -2, "mouth freshener spray").transform.GetChild(0).gameObject;
            Edge(spray, "mouthsprayedge", "Untagged");
            O("sprayparticle", spray, 0, 0, PS);
            GameObject brush = Tool("toothbrush_minigame_panel", -0.7f, "toothbrush", "paste_on brush", "hand", "brushsound");
            Edge(brush.transform.GetChild(0).gameObject, "brushedge", "toothbrushedge");
            GameObject tongue = Tool("tongue cleaner_panel", 0.7f, "tongue cleaner").transform.GetChild(0).gameObject;
            Edge(tongue, "tongueedge", "tonguecleancollider");
            O("tonguecleanparticle", tongue, 0, 0, PS);
            Edge(Tool("gum cleaner_panel", 2, "gum cleaner", "drillsound").transform.GetChild(0).gameObject, "drillmachineedge", "drillmachineedge", SR);
            brush.GetComponent<DragScript>().toothpasteminigame = PasteGame(brush.transform.Find("paste_on brush").gameObject);
        });
    }

    static void Hand(GameObject parent)
    {
        Set(O("hand", parent, 0, 0, SR, typeof(handmoveanimation)), shown: false).GetComponent<handmoveanimation>().enabled = false;
    }

    // The toothpaste mini-game (J19), in front of the level and hidden until the brush opens it.
    static GameObject PasteGame(GameObject paste)
    {
        Type T = typeof(ToothPasteMinigame);
        GameObject root = O("toothpasteminigame", null, 0, 0), game = O("minigame", root, 0, 0);
        root.transform.position = new Vector3(0, 0, -1);
        GameObject jug = O("juicer_jug", O("jugparent", game, 0, 0.3f, AN, AS), 0, 0);
        ToothPasteMinigame close = O("toothpasteminiclosebtn", game, 2.8f, 4.3f, SR, BC, AS, T).GetComponent<ToothPasteMinigame>();
        ToothPasteMinigame edge = Set(O("jugedge", jug, 0, 1, BC, T), trigger: true).GetComponent<ToothPasteMinigame>();
        edge.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        GameObject cap = O("jug_cap", jug, 1.5f, 2, SR, BC, AS, T);
        Set(O("hand", cap, 0, 0, SR, AN), shown: false).GetComponent<Animator>().enabled = false;
        close.btnsound = close.GetComponent<AudioSource>();
        close.totalingredientsArr = new[] { "onion", "ginger", "cinamon", "lemon", "mint", "water bottle" }
            .Select((n, i) => Set(O(n, game, i - 2.5f, -3.8f, SR, BC, AS, T), "vegetable")).ToList();
        close.totalingredientsArr.ForEach(v => v.GetComponent<ToothPasteMinigame>().jugcap = cap);
        close.ingredientsArr = edge.ingredientsArr = Enumerable.Range(0, 3).Select(i => O("slot", game, i - 1, 4.3f, SR)).ToList();
        close.ingredientsArr[0].GetComponent<SpriteRenderer>().sprite = Sprite(close.totalingredientsArr[0]);
        edge.ParticleArr = Enumerable.Range(0, 6).Select(i =>
        {
            GameObject drop = UnityHost.Prefab("drop");
            drop.AddComponent<SpriteRenderer>();
            drop.AddComponent<AudioSource>();
            return drop;
        }).ToList();
        GameObject canvas = O("Canvas", edge.gameObject, 0, 0);
        edge.jugwater = O("jugwater", canvas, 0, 0, typeof(Image));
        O("jugwaterpink", canvas, 0, 0, typeof(Image));
        foreach (Transform t in canvas.transform)
            t.GetComponent<Image>().fillAmount = 0;
        Set(O("jug_pasteedge", jug, -1.6f, -1.2f, typeof(EdgeCollider2D), SR, T), "jugpasteedge");
        GameObject tube = O("toothpaste_empty", jug, -2.2f, -2.3f, SR, BC, AS, T);
        tube.GetComponent<BoxCollider2D>().enabled = false;
        Hand(tube);
        O("toothpaste_filled", tube, 0, 0, SR);
        GameObject red = O("button_red", jug, 2.2f, -2.3f, SR, BC, AS, T);
        red.GetComponent<ToothPasteMinigame>().toothbrushpaste = paste;
        Hand(red);
        Set(O("button_green", red, 0, 0, SR), shown: false);
        root.SetActive(false);
        return root;
    }

    [Fact]
    public void Level3SprayTongueAndGumTasksCompleteAndTheBrushWithoutPasteOpensTheMiniGame()
    {
        Level3Scene();
        GameObject spray = Tools("mouth freshener spray_panel"), smoke = GameObject.Find("smoke");
        Vector3 home = spray.transform.position;
        for (int i = 0; i < 3; i++)
        {
            Stroke(spray, 0.3f, 0, smoke.transform.position);
            UnityHost.RunSeconds(2.5f);
        }
        Assert.Equal(0.7f, smoke.transform.localScale.x, 3);
        Near(home, spray.transform.position);
        Assert.True(Done(spray));

        GameObject tongue = Tools("tongue cleaner_panel"), dirt = GameObject.Find("tongue_dirst");
        Rub(tongue, dirt, 11);
        Assert.True(dirt.GetComponent<SpriteRenderer>().color.a <= 0);
        Assert.True(Done(tongue));

        GameObject gum = Tools("gum cleaner_panel");
        Stroke(gum, 0.3f, 3.1f, Kids("gums").Select(t => t.position).ToArray());
        Assert.All(Kids("gums"), t => Assert.True(t.GetComponent<SpriteRenderer>().color.a <= 0));
        Assert.True(Done(gum));

        GameObject brush = Tools("toothbrush_minigame_panel"), game = brush.GetComponent<DragScript>().toothpasteminigame;
        UnityHost.Tap(brush);
        Assert.True(game.activeSelf);
        Assert.False(gum.GetComponent<BoxCollider2D>().enabled);
        UnityHost.Tap(GameObject.Find("toothpasteminiclosebtn"));
        Assert.False(game.activeSelf);
        Assert.True(gum.GetComponent<BoxCollider2D>().enabled);
        Assert.False(Done(brush));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ToothPasteMiniGameTakesTheAskedIngredientsBlendsAndPutsPasteOnTheBrush()
    {
        Level3Scene();
        GameObject brush = Tools("toothbrush_minigame_panel"), game = brush.GetComponent<DragScript>().toothpasteminigame;
        UnityHost.Tap(brush);
        ToothPasteMinigame close = GameObject.Find("toothpasteminiclosebtn").GetComponent<ToothPasteMinigame>();
        GameObject jug = GameObject.Find("jugedge"), cap = GameObject.Find("jug_cap");
        List<Sprite> asked = close.ingredientsArr.Select(Sprite).ToList();
        Assert.Equal(3, asked.Distinct().Count());
        GameObject other = close.totalingredientsArr.First(v => !asked.Contains(Sprite(v)));
        Vector3 otherHome = other.transform.position;
        Stroke(other, 0.3f, 0, jug.transform.position);
        UnityHost.RunSeconds(2.2f);
        Near(otherHome, other.transform.position);
        Assert.Equal(240f, cap.transform.eulerAngles.z, 1);
        UnityHost.Tap(cap);
        Assert.Equal(240f, cap.transform.eulerAngles.z, 1);

        foreach (Sprite s in asked)
        {
            Stroke(close.totalingredientsArr.First(v => Sprite(v) == s), 0.3f, 0, jug.transform.position);
            UnityHost.RunSeconds(2.2f);
        }
        Assert.All(close.ingredientsArr, slot => Assert.Equal(Color.gray, slot.GetComponent<SpriteRenderer>().color));
        Assert.Equal("vegetable", other.tag);
        UnityHost.Tap(cap);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal(0f, cap.transform.eulerAngles.z, 1);

        Stroke(GameObject.Find("toothpaste_empty"), 0.3f, 0, GameObject.Find("jug_pasteedge").transform.position);
        GameObject red = GameObject.Find("button_red");
        UnityHost.Tap(red);
        Assert.True(red.transform.Find("button_green").GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find("jugparent").GetComponent<Animator>().enabled);
        UnityHost.RunSeconds(4);
        Assert.False(game.activeSelf);
        Assert.True(brush.transform.Find("paste_on brush").GetComponent<SpriteRenderer>().enabled);
        Assert.True(brush.GetComponent<BoxCollider2D>().enabled);

        // With paste on it the brush cleans the six yellow patches.
        foreach (Transform patch in Kids("patches"))
            Rub(brush, patch.gameObject, 11);
        Assert.True(Done(brush));
        Assert.Empty(UnityHost.Errors);
    }

    // The tooth-fixing tool, two broken teeth and the replacement grid (J22) of Level1 (Level9) or Level4.
    static void FixParts(Type script)
    {
        GameObject fix = Tool("tooth fixing tool_panel", 0, "tooth fixing tool", "hole");
        GameObject grid = O("TeethGrid", null, 0, 0);
        for (int i = 1; i <= 6; i++)
        {
            GameObject tooth = O("gridtooth" + i, grid, i - 3.5f, 3.8f, SR, BC, script);
            Wire(tooth, script == typeof(Level9) ? "StarParticle" : "starparticle", star);
            Set(O("lock", tooth, 0, 0, SR), shown: i > 3);
        }
        GameObject close = O("teethselbgclose_btn", grid, 2.8f, 2.6f, SR, BC, AS, script);
        Wire(close, "btnclickSound", close.GetComponent<AudioSource>());
        grid.SetActive(false);
        DragScript d = fix.GetComponent<DragScript>();
        d.TeethGrid = grid;
        d.teethArr = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            d.teethArr.Add(O("broken tooth", null, i * 1.2f - 2, 0.3f, SR, BC, AS));
            O("dirt", d.teethArr[i], 0, 0, AN);
            O("arrow", d.teethArr[i], 0, 0, SR);
        }
        O("AppLovinListner", null, 0, 0, typeof(AppLovinEventListner));
    }

    static void Level4Scene()
    {
        Load("Level4", 4, () =>
        {
            FixParts(typeof(Level4));
            GameObject gums = O("gums", null, 0, 1.8f);
            for (int i = 0; i < 4; i++)
            {
                GameObject gum = Set(Script<Level4>(O("gum dirt", gums, i - 1.5f, 0, SR, BC)), trigger: true);
                O("piecesparticle", gum, 0, 0, PS);
                O("arrow", gum, 0, 0, SR);
            }
            Edge(Tool("gum cleaner_panel", -2.4f, "gum cleaner_a", "drillsound").transform.GetChild(0).gameObject, "drillmachineedge", "drillmachineedge", SR);
            Edge(Tool("mouth water sucking pipe", -1.2f, "pipe"), "pipeedge", "mouthsuckeredge");
            GameObject water = Set(Script<Level4>(O("teeth_for mouth water pipe", null, 1, -1, SR, BC, AS)), trigger: true, shown: false);
            O("arrow", water, 0, 0, SR);
            water.GetComponent<Level4>().mouthwater = O("mouthwater", null, 1, -1.5f, SR);
            GameObject xtool = Tool("tooth xray tool_panel", 1.2f, "xray tool", "xraysound");
            Edge(xtool, "xrayedge", "brokentooth");
            GameObject xray = O("xray", null, 0, 0), skeleton = O("teeth_skeleton", xray, 0, 0);
            O("circle", skeleton, 0, 0, SR);
            Set(O("skeletontooth", skeleton, 0, 0, SR), shown: false);
            Level4 tooth = Set(Script<Level4>(O("brokentooth", O("character", null, 0, 0), 2.3f, 0.3f, SR, BC, AS)), "brokentooth", true).GetComponent<Level4>();
            tooth.xraypanel = xtool;
            tooth.xraywindow = O("xraywindow", xray, 0, 0.37f, typeof(SpriteMask));
            tooth.WhiteToothSprite = UnityHost.Sprite("white tooth");
            tooth.xrayminigame = XrayGame();
        });
    }

    // The X-ray puzzle (J21), off screen: eight tray teeth and the slots of the same names.
    static GameObject XrayGame()
    {
        GameObject game = O("xrayminigame", null, 8, 0);
        List<GameObject> slots = new List<GameObject>(), tray = new List<GameObject>();
        for (int i = 0; i < 8; i++)
        {
            slots.Add(O("x" + i, game, i * 0.8f - 2.8f, 1.5f, SR, AS));
            tray.Add(Script<XrayMinigame>(O("x" + i, game, 2.8f - i * 0.8f, -2.5f, SR, BC, AS)));
            tray[i].GetComponent<SpriteRenderer>().sortingOrder = 10;
        }
        foreach (GameObject t in tray)
        {
            XrayMinigame x = t.GetComponent<XrayMinigame>();
            x.traytoothArr = tray;
            x.toothArr = slots;
            x.xraymingame = game;
        }
        return game;
    }

    [Fact]
    public void Level4DrillWaterToothFixAndXrayTasks()
    {
        Level4Scene();
        GameObject gum = Tools("gum cleaner_panel");
        Stroke(gum, 0.3f, 3.1f, Kids("gums").Select(t => t.position).ToArray());
        Assert.All(Kids("gums"), t => Assert.True(t.GetComponent<SpriteRenderer>().color.a <= 0));
        Assert.True(Done(gum));

        GameObject pipe = Tools("mouth water sucking pipe");
        Stroke(pipe, 0.5f, 0, GameObject.Find("teeth_for mouth water pipe").transform.position);
        UnityHost.RunSeconds(2.2f);
        Near(Vector3.zero, GameObject.Find("mouthwater").transform.localScale);
        Near(new Vector3(-2.52f, -3.15f), pipe.transform.position);
        Assert.True(Done(pipe));

        DragScript fix = Tools("tooth fixing tool_panel").GetComponent<DragScript>();
        for (int i = 0; i < 2; i++)
        {
            Stroke(fix.gameObject, 0.3f, 0, fix.teethArr[i].transform.position);
            Assert.True(fix.TeethGrid.activeSelf);
            GameObject pick = GameObject.Find("gridtooth" + (i + 1));
            UnityHost.Tap(pick);
            Assert.False(fix.TeethGrid.activeSelf);
            Assert.Same(Sprite(pick), Sprite(fix.teethArr[i]));
        }
        Assert.True(Done(fix.gameObject));

        GameObject xtool = Tools("tooth xray tool_panel");
        Stroke(xtool, 0.3f, 0, GameObject.Find("character/brokentooth").transform.position);
        UnityHost.RunSeconds(1.3f);
        Near(Vector3.zero, GameObject.Find("xrayminigame").transform.position);
        Assert.False(gum.GetComponent<BoxCollider2D>().enabled);
        Assert.Null(xtool.GetComponent<DragScript>());
        Assert.False(Done(xtool));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void XrayPuzzleOfEightTeethGivesTheStarAndChangesTheBrokenTooth()
    {
        Level4Scene();
        GameObject xtool = Tools("tooth xray tool_panel"), game = GameObject.Find("xrayminigame"), tooth = GameObject.Find("character/brokentooth");
        Stroke(xtool, 0.3f, 0, tooth.transform.position);
        UnityHost.RunSeconds(1.3f);
        XrayMinigame puzzle = game.transform.GetChild(1).GetComponent<XrayMinigame>();
        GameObject first = puzzle.traytoothArr[0];
        Vector3 home = first.transform.position;
        Stroke(first, 0.3f, 0, puzzle.toothArr[1].transform.position);
        Near(home, first.transform.position);
        foreach (GameObject t in puzzle.traytoothArr)
            Stroke(t, 0.3f, 0, puzzle.toothArr.First(s => s.name == t.name).transform.position);
        UnityHost.RunSeconds(0.2f);
        Assert.All(puzzle.traytoothArr, t => Near(puzzle.toothArr.First(s => s.name == t.name).transform.position, t.transform.position));
        Near(new Vector3(0, 2), GameObject.Find("starparticle(Clone)").transform.position);
        Assert.True(game.activeSelf);
        UnityHost.RunSeconds(2.1f);
        Assert.False(game.activeSelf);
        Assert.True(Tools("gum cleaner_panel").GetComponent<BoxCollider2D>().enabled);
        Assert.Same(tooth.GetComponent<Level4>().WhiteToothSprite, Sprite(tooth));
        Assert.False(GameObject.Find("xray/teeth_skeleton/circle").GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find("xray/teeth_skeleton/skeletontooth").GetComponent<SpriteRenderer>().enabled);
        Near(new Vector3(0.89f, -3.83f), xtool.transform.position);
        Assert.True(Done(xtool));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ToothGridOfLevel1AndLevel4ReplacesTheToothOrAsksAVideoForALockedOne()
    {
        foreach (Type script in new[] { typeof(Level9), typeof(Level4) })
        {
            UnityHost.Reset();
            Load(script == typeof(Level9) ? "Level1" : "Level4", 4, () => FixParts(script));
            DragScript fix = Tools("tooth fixing tool_panel").GetComponent<DragScript>();
            GameObject tooth = fix.teethArr[0];
            Stroke(fix.gameObject, 0.3f, 0, tooth.transform.position);
            Assert.Same(tooth, DragScript.toothSelected);
            GameObject locked = GameObject.Find("gridtooth5");
            UnityHost.Tap(locked);
            Assert.Equal("No Video Ad Available.Try Later.", MNPopup.Open.Message);
            Assert.True(fix.TeethGrid.activeSelf);
            AppLovin.MakeVideoReady();
            UnityHost.Tap(locked);
            Assert.Equal(new[] { "rewarded" }, AppLovin.Shown);
            Assert.Same(locked, GameObject.Find("AppLovinListner").GetComponent<AppLovinEventListner>().objselected);
            Assert.False(tooth.GetComponent<BoxCollider2D>().enabled);
            UnityHost.Tap(GameObject.Find("teethselbgclose_btn"));
            Assert.False(fix.TeethGrid.activeSelf);
            Assert.True(tooth.GetComponent<BoxCollider2D>().enabled);

            Stroke(fix.gameObject, 0.3f, 0, tooth.transform.position);
            GameObject pick = GameObject.Find("gridtooth2");
            UnityHost.Tap(pick);
            Assert.False(fix.TeethGrid.activeSelf);
            Assert.Same(Sprite(pick), Sprite(tooth));
            Assert.True(tooth.GetComponent<AudioSource>().isPlaying);
            Assert.Empty(UnityHost.Errors);
        }
    }

    // Six sprite holders of a brace.
    static GameObject Brace(GameObject parent, string name, float x, float y)
    {
        GameObject brace = O(name, parent, x, y, AS);
        for (int i = 0; i < 6; i++)
            O("slot", brace, i - 2.5f, 0, SR);
        return brace;
    }

    static GameObject Mark(string name)
    {
        GameObject mark = UnityHost.Prefab(name);
        mark.AddComponent<SpriteRenderer>();
        return mark;
    }

    // The braces sticker mini-game (J24): stickers scroll along row r3, the asked one shows in the corner.
    static GameObject StickerGame(bool open)
    {
        GameObject game = O("bracesminigame", null, 0, 0, AS), rows = O("rows", game, 0, 0), sounds = O("sounds", game, 0, 0);
        StickersManager m = O("r3", rows, -3.5f, 0, typeof(StickersManager)).GetComponent<StickersManager>();
        m.endpointobj = O("end", rows, 3.5f, 0);
        m.StickersArr = Enumerable.Range(0, 6).Select(i => UnityHost.Sprite("sticker" + i)).ToList();
        m.StickerSelectedArr = new List<Sprite>();
        m.questionmark = O("questionmark", game, -2.5f, 3.5f, SR);
        m.correctsticker = O("correctsticker", game, -2.5f, 3.5f, SR);
        m.braceupper = Brace(game, "upper", 0, -2.2f);
        m.bracelower = Brace(game, "lower", 7, -2.2f);
        m.stickerprefab = Mark("sticker");
        m.stickerprefab.AddComponent<BoxCollider2D>();
        BracesMinigame b = m.stickerprefab.AddComponent<BracesMinigame>();
        b.wrongSound = sounds.AddComponent<AudioSource>();
        b.taskcompleteSound = sounds.AddComponent<AudioSource>();
        b.correctSoundList = new[] { sounds.AddComponent<AudioSource>(), sounds.AddComponent<AudioSource>() };
        b.wrongprefab = Mark("cross");
        b.correctprefab = Mark("tick");
        b.stickermanager = m.gameObject;
        b.upperbrace = m.braceupper;
        b.lowerbrace = m.bracelower;
        game.SetActive(open);
        return game;
    }

    static void Level5Scene(bool open)
    {
        Load("Level5", 3, () =>
        {
            GameObject cream = Tool("braces cream_panel", -2, "bracescream", "hand icon"), panel = Tool("braces_panel", 0, "braces_a"), icon = Tool("bracesminigame_icon", 2, "icon_a");
            Edge(cream, "creamedge", "gumcreamedge");
            cream.GetComponent<DragScript>().bracespanel = panel;
            panel.GetComponent<BoxCollider2D>().enabled = icon.GetComponent<BoxCollider2D>().enabled = icon.GetComponent<Animator>().enabled = false;
            GameObject tray = O("bracestray", null, 0, -5, AS), indicator = O("bracesindicator", null, 0, 4, SR), game = StickerGame(open);
            GameObject creams = O("creams", null, 0, 0), teeth = O("teeth", null, 0, 0), character = O("character", null, 0, 0);
            indicator.SetActive(false);
            BracesFix B(GameObject go)
            {
                BracesFix b = go.AddComponent<BracesFix>();
                b.tools = tools;
                b.bracestray = tray;
                b.bracesindicator = indicator;
                b.starparticle = star;
                b.bracesminigameicon = icon;
                b.braceminigame = game;
                return b;
            }
            for (int i = 0; i < 12; i++)
            {
                float x = i % 6 - 2.5f, y = i < 6 ? 3.2f : 2;
                GameObject c = O("cream", creams, x, y);
                B(Set(O("braces cream_split", c, 0, 0, SR, BC, AS), trigger: true, shown: false)).transform.localScale = new Vector3(0.4f, 0.4f, 1);
                O("creamparticle", c, 0, 0, PS);
                O("arrow", c, 0, 0, SR);
                B(Set(O("brace", teeth, x, y, SR, BC, AS), "brace", true, false)).creamobject = c;
                Edge(O("brace_single big_panel", tray, x, i < 6 ? -3.2f : -4.3f, SR, BC, AS, typeof(DragScript)), "bracecollider", "Untagged");
            }
            B(Set(O("bracescollider", null, 0, 0.6f, BC), trigger: true));
            B(Set(O("minigamecollider", null, 0, -1.5f, BC), trigger: true));
            GameObject braces = O("braces", character, 0, 0.6f, SR, BC, BC, AS, typeof(DragScript)), tray2 = O("tray2", null, -7, -1.54f, SR, BC, AS);
            BoxCollider2D[] hold = braces.GetComponents<BoxCollider2D>();
            hold[1].isTrigger = true;
            hold[0].enabled = hold[1].enabled = false;
            GameObject hand = O("hand icon", braces, 0, 0, SR);
            hand.SetActive(false);
            B(tray2);
            tray2.SetActive(false);
            braces.GetComponent<DragScript>().tray = tray2;
            BracesFix fix = B(braces);
            fix.upperbrace = Brace(character, "ub", 0, 1.2f);
            fix.lowerbrace = Brace(character, "lb", 0, 0);
            fix.upperbrace.SetActive(false);
            fix.lowerbrace.SetActive(false);
            fix.bracestohide = O("old braces", character, 0, 0.6f, SR);
            fix.teethArr = new List<GameObject>();
            for (int i = 0; i < 2; i++)
            {
                BracesTeethFix t = O("crooked", character, i - 0.5f, 1, SR, typeof(BracesTeethFix)).GetComponent<BracesTeethFix>();
                t.transform.rotation = Quaternion.Euler(0, 0, 20);
                t.righteeth = O("straight", character, i - 0.5f, 1.2f);
                t.time = 1;
                t.starparticle = star;
                t.enabled = false;
                fix.teethArr.Add(t.gameObject);
            }
            fix.clock = O("clock", null, -7, 1.55f, AS);
            Bracesclockanimation k = O("needle", fix.clock, 0, 0, SR, AS, typeof(Bracesclockanimation)).GetComponent<Bracesclockanimation>();
            k.rotationtime = k.clockstaytime = 1;
            k.ringsound = O("ring", fix.clock, 0, 0, AS).GetComponent<AudioSource>();
            k.hand = hand;
            fix.clock.SetActive(false);
        });
    }

    // Waits until the asked sticker shows and one like it (or, for a wrong tap, another) scrolls by, and taps it.
    static Sprite TapSticker(bool right)
    {
        StickersManager m = GameObject.Find("r3").GetComponent<StickersManager>();
        SpriteRenderer asked = m.correctsticker.GetComponent<SpriteRenderer>();
        for (int f = 0; f < 60 * 30; f++)
        {
            UnityHost.Step();
            if (BracesMinigame.currenttag < 0 || asked.color.a < 1)
                continue;
            GameObject s = m.transform.parent.parent.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g =>
                g.GetComponent<BracesMinigame>() != null && Math.Abs(g.transform.position.x) < 3 && (Sprite(g) == asked.sprite) == right);
            if (s != null)
            {
                Sprite sprite = Sprite(s);
                UnityHost.Tap(s);
                return sprite;
            }
        }
        throw new Exception("no sticker to tap came by");
    }

    [Fact]
    public void StickerGameFillsTheBraceSlotsAndPutsTheBracesOnTheCharacter()
    {
        Level5Scene(true);
        GameObject upper = GameObject.Find("upper"), lower = GameObject.Find("lower");
        TapSticker(false);
        Assert.NotNull(GameObject.Find("cross(Clone)"));
        Assert.True(GameObject.Find("sounds").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(6, upper.transform.childCount);

        List<Sprite> tapped = new List<Sprite>();
        for (int i = 0; i < 12; i++)
        {
            tapped.Add(TapSticker(true));
            Assert.NotNull(GameObject.Find("tick(Clone)"));
            UnityHost.RunSeconds(1.1f);
            GameObject brace = i < 6 ? upper : lower;
            Near(brace.transform.GetChild(i % 6).position, brace.transform.GetChild(6 + i % 6).position);
            if (i == 5)
            {
                UnityHost.RunSeconds(0.5f);
                Near(new Vector3(0, -3.73f), lower.transform.position);
            }
        }
        UnityHost.RunSeconds(0.5f);
        Assert.Null(GameObject.Find("bracesminigame"));
        GameObject ub = GameObject.Find("character/ub"), lb = GameObject.Find("character/lb");
        Assert.Equal(tapped, ub.transform.Cast<Transform>().Concat(lb.transform.Cast<Transform>()).Select(t => Sprite(t.gameObject)));
        Assert.False(GameObject.Find("character").transform.Find("old braces").gameObject.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void Level5CreamBracesStickersClockAndTrayCompleteTheLevel()
    {
        Level5Scene(false);
        GameObject cream = Tools("braces cream_panel"), panel = Tools("braces_panel"), icon = Tools("bracesminigame_icon");
        foreach (Transform c in Kids("creams"))
            Rub(cream, c.GetChild(0).gameObject, 3, 0.25f);
        Assert.All(Kids("creams"), c => Assert.True(c.GetChild(0).localScale.x > 0.99f));
        Assert.True(Done(cream));
        UnityHost.RunSeconds(1.1f);

        Stroke(panel, 0.8f, 0, GameObject.Find("bracescollider").transform.position);
        UnityHost.RunSeconds(0.6f);
        Near(Vector3.zero, GameObject.Find("bracestray").transform.position);
        Assert.NotNull(GameObject.Find("bracesindicator"));
        List<Transform> pieces = Kids("bracestray"), teeth = Kids("teeth");
        for (int i = 0; i < 12; i++)
            Stroke(pieces[i].gameObject, 0.8f, 0, teeth[i].position);
        UnityHost.RunSeconds(0.6f);
        Assert.All(teeth, t => Assert.True(t.GetComponent<SpriteRenderer>().enabled));
        Assert.Empty(Kids("creams"));
        Assert.True(Done(panel));

        Stroke(icon, 0.8f, 0, GameObject.Find("minigamecollider").transform.position);
        Assert.True(GameObject.Find("bracesminigame").GetComponent<AudioSource>().isPlaying);
        for (int i = 0; i < 12; i++)
            TapSticker(true);
        UnityHost.RunSeconds(2.2f);
        GameObject clock = GameObject.Find("clock"), braces = GameObject.Find("character/braces");
        Near(new Vector3(-2.32f, 1.55f), clock.transform.position);
        Assert.True(GameObject.Find("character/ub").activeSelf);
        Assert.All(GameObject.Find("character").transform.Cast<Transform>().Where(t => t.name == "crooked"), t => Assert.Equal(0f, t.eulerAngles.z, 1));
        UnityHost.RunSeconds(2.5f);
        Assert.True(clock.transform.Find("ring").GetComponent<AudioSource>().isPlaying);
        Near(new Vector3(-7, 1.55f), clock.transform.position);
        Assert.True(braces.transform.Find("hand icon").gameObject.activeSelf);

        UnityHost.PointerDown(braces.transform.position);
        UnityHost.RunSeconds(0.6f);
        GameObject tray2 = GameObject.Find("tray2");
        UnityHost.PointerMove(tray2.transform.position + new Vector3(0.3f, -0.3f));
        UnityHost.PointerUp();
        UnityHost.RunSeconds(1);
        Assert.Same(tray2.transform, braces.transform.parent);
        Near(new Vector3(-7, -1.54f), tray2.transform.position);
        Assert.True(Done(icon));
        UnityHost.RunSeconds(5);
        Assert.True(GameObject.Find("LevelCompleteDilogue").activeSelf);
        Assert.Empty(UnityHost.Errors);
    }
}
