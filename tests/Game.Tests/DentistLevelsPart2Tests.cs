using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MobileNativePopups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Dentist levels 3 to 5 and their mini-games (jobs J18-J24), played through the game's own scripts.
public class DentistLevelsPart2Tests : GameTest
{
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    static readonly List<GameObject> made = new List<GameObject>();
    static GameObject tools;

    public DentistLevelsPart2Tests()
    {
        // What the game resets when a level is left (LevelCompleteDialogue, HombtnScript).
        Level3.Loaddefaultvalues();
        Level4.Loaddefaultvalues();
        Level9.Loaddefaultvalues();
        ToothPasteMinigame.flagrotatecap = true;
    }

    // Parts: S sprite, B box, A audio, P particles, N animator; then ! trigger, - sprite hidden, #tag.
    static Type[] Types(string parts)
    {
        Type[] codes = { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(ParticleSystem), typeof(Animator) };
        return parts.Split('#')[0].Select(c => "SBAPN".IndexOf(c)).Where(i => i >= 0).Select(i => codes[i]).ToArray();
    }

    // A scene object at (x, y) under its parent, with a placeholder sprite named after it.
    static GameObject O(string name, GameObject parent, float x, float y, string parts = "", params Type[] scripts)
    {
        string[] p = (parts + "#Untagged").Split('#');
        GameObject go = named[name] = Make(name, Vector3.zero, Types(parts).Concat(scripts).ToArray());
        made.Add(go);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        go.tag = p[1];
        if (R(go) != null)
        {
            R(go).sprite = UnityHost.Sprite(name);
            R(go).enabled = !p[0].Contains('-');
        }
        if (p[0].Contains('!'))
            go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static GameObject Prefab(string name, string parts)
    {
        GameObject prefab = named[name] = UnityHost.Prefab(name);
        made.Add(prefab);
        foreach (Type t in Types(parts))
            prefab.AddComponent(t);
        return prefab;
    }

    // Another name the scene's fields know the object by.
    static GameObject As(GameObject go, string field)
    {
        return named[field] = go;
    }

    // Sets a script's fields as the Inspector would: name, value, name, value...
    static T W<T>(T script, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            script.GetType().GetField((string)fields[i]).SetValue(script, fields[i + 1]);
        return script;
    }

    // The Inspector's remaining links: each empty field gets the object (or its component) of the field's name.
    static void Link()
    {
        foreach (MonoBehaviour mb in made.SelectMany(g => g.GetComponents<MonoBehaviour>()))
            foreach (FieldInfo f in mb.GetType().GetFields().Where(f => f.GetValue(mb) == null && named.ContainsKey(f.Name)))
                f.SetValue(mb, f.FieldType == typeof(GameObject) ? named[f.Name] : named[f.Name].GetComponents<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType));
    }

    // Children that scripts find by name: sprite, sound, particles, animator.
    static GameObject Parts(GameObject go, bool shown, params string[] names)
    {
        foreach (string name in names)
            O(name, go, 0, 0, shown ? "SAPN" : "SAPN-");
        return go;
    }

    // A tool's small contact point, behind the tool so that presses reach the tool.
    static GameObject Edge(GameObject parent, string name, string parts)
    {
        GameObject go = O(name, parent, 0, 0, "B" + parts);
        go.transform.localPosition = new Vector3(0, 0, 0.5f);
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        return go;
    }

    // A tool on the bar: idle sprite and collider, the drag sprite (child 0) and other parts, then its star.
    static GameObject Tool(string name, float x, params string[] parts)
    {
        GameObject tool = Parts(O(name, tools, x, -4, "SBAN", typeof(DragScript), typeof(Staranimation)), false, parts);
        W(tool.GetComponent<Staranimation>(), "starobj", O("star", tool, 0, 0, "SA")).enabled = false;
        return tool;
    }

    static GameObject Bar(string tool) { return tools.transform.Find(tool).gameObject; }

    static bool Done(GameObject tool) { return tool.GetComponent<Staranimation>().enabled; }

    static GameObject F(string path) { return GameObject.Find(path); }

    static GameObject Child(GameObject go, int i = 0) { return go.transform.GetChild(i).gameObject; }

    static List<GameObject> Kids(string name) { return F(name).transform.Cast<Transform>().Select(t => t.gameObject).ToList(); }

    static SpriteRenderer R(GameObject go) { return go.GetComponent<SpriteRenderer>(); }

    static Vector3 P(GameObject go) { return go.transform.position; }

    static void Wait(float seconds) { UnityHost.RunSeconds(seconds); }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

    // What every dentist level holds: camera, banner, colliders manager, task counter, the tools bar.
    static void Load(string level, int tasks, Action build)
    {
        UnityHost.RegisterScene(level, () =>
        {
            named.Clear();
            made.Clear();
            UnityHost.MainCamera();
            O("admob-banner_bg", null, 0, 4.8f, "S");
            CollidersManager colliders = O("collidersmanager", null, 0, 0, "", typeof(CollidersManager)).GetComponent<CollidersManager>();
            O("taskcompleteparticle", null, 0, 0, "", typeof(TaskCompleteParticle)).GetComponent<TaskCompleteParticle>().targettaskcount = tasks;
            O("LevelCompletedilogue", null, 0, 0).SetActive(false);
            Prefab("baloonparticle", "");
            Prefab("starparticle", "");
            tools = O("tools", null, 0, 0);
            build();
            Link();
            colliders.toolscollidersArr = tools.transform.Cast<Transform>().Select(c => c.GetComponent<BoxCollider2D>()).ToList();
        });
        UnityHost.LoadFirstScene(level);
        UnityHost.Step();
    }

    // Presses the tool and brings it (held `lead` up-left of the finger) to each point, staying `hold` seconds.
    static void Stroke(GameObject tool, float hold, float lead, params Vector3[] points)
    {
        UnityHost.PointerDown(P(tool));
        foreach (Vector3 p in points)
        {
            UnityHost.PointerMove(p + new Vector3(lead, -lead));
            Wait(hold);
        }
        UnityHost.PointerUp();
    }

    static void Drag(GameObject tool, GameObject to, float lead = 0.3f) { Stroke(tool, 0, lead, P(to)); }

    // n strokes of the tool into the target and back out, in one hold.
    static void Rub(GameObject tool, GameObject target, int n, float hold = 0)
    {
        Stroke(tool, hold, 0.3f, Enumerable.Repeat(new[] { P(target), P(tool) }, n).SelectMany(p => p).ToArray());
    }

    // A row of dirt patches for the level script, each with its particles and arrow.
    static void Dirt<T>(string row, string name, int n, float y, string tag = "")
    {
        GameObject parent = O(row, null, 0, y);
        for (int i = 0; i < n; i++)
            Parts(O(name, parent, i - (n - 1) / 2f, 0, "SBA!" + tag, typeof(T)), true, "piecesparticle", "brushparticle", "arrow");
    }

    static void Level3Objects()
    {
        O("smokecollider", O("smoke", null, 0, 3.5f), 0, 0, "BA!", typeof(Level3));
        Dirt<Level3>("gums", "gum dirt", 5, 2);
        Dirt<Level3>("patches", "yellow dirt", 6, 0.5f, "#yellowdirt");
        O("tongue_dirst", null, 0, -1.5f, "SBA!", typeof(Level3));
        Edge(Parts(Child(Tool("mouth freshener spray_panel", -2, "mouth freshener spray")), true, "sprayparticle"), "mouthsprayedge", "");
        Edge(Child(Tool("toothbrush_minigame_panel", -0.7f, "toothbrush", "paste_on brush", "hand", "brushsound")), "brushedge", "#toothbrushedge");
        Edge(Parts(Child(Tool("tongue cleaner_panel", 0.7f, "tongue cleaner")), true, "tonguecleanparticle"), "tongueedge", "#tonguecleancollider");
        Edge(Child(Tool("gum cleaner_panel", 2, "gum cleaner", "drillsound")), "drillmachineedge", "S#drillmachineedge");
        As(named["paste_on brush"], "toothbrushpaste");

        // The toothpaste mini-game (J19), in front of the level and hidden until the brush opens it.
        Type T = typeof(ToothPasteMinigame);
        GameObject root = O("toothpasteminigame", null, 0, 0), game = O("minigame", root, 0, 0), jug = O("juicer_jug", O("jugparent", game, 0, 0.3f, "NA"), 0, 0);
        root.transform.position = Vector3.back;
        GameObject edge = O("jugedge", jug, 0, 1, "B!", T), canvas = O("Canvas", edge, 0, 0);
        edge.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        As(Parts(O("jug_cap", jug, 1.5f, 2, "SBA", T), false, "hand"), "jugcap");
        List<GameObject> veg = new[] { "onion", "ginger", "cinamon", "lemon", "mint", "water bottle" }.Select((n, i) => O(n, game, i - 2.5f, -3.8f, "SBA#vegetable", T)).ToList();
        List<GameObject> slots = Enumerable.Range(0, 3).Select(i => O("slot", game, i - 1, 4.3f, "S")).ToList();
        R(slots[0]).sprite = R(veg[0]).sprite;
        W(As(O("toothpasteminiclosebtn", game, 2.8f, 4.3f, "SBA", T), "btnsound").GetComponent<ToothPasteMinigame>(), "totalingredientsArr", veg, "ingredientsArr", slots);
        W(edge.GetComponent<ToothPasteMinigame>(), "ingredientsArr", slots, "ParticleArr", Enumerable.Range(0, 6).Select(i => Prefab("drop", "SA")).ToList());
        O("jugwater", canvas, 0, 0, "", typeof(Image));
        O("jugwaterpink", canvas, 0, 0, "", typeof(Image));
        foreach (Transform t in canvas.transform)
            t.GetComponent<Image>().fillAmount = 0;
        O("jug_pasteedge", jug, -1.6f, -1.2f, "S#jugpasteedge", typeof(EdgeCollider2D), T);
        Parts(O("toothpaste_empty", jug, -2.2f, -2.3f, "SBA", T), true, "toothpaste_filled").GetComponent<BoxCollider2D>().enabled = false;
        Parts(O("button_red", jug, 2.2f, -2.3f, "SBA", T), false, "button_green");
        foreach (string g in new[] { "toothpaste_empty", "button_red" })
            O("hand", named[g], 0, 0, "S-", typeof(handmoveanimation)).GetComponent<handmoveanimation>().enabled = false;
        root.SetActive(false);
    }

    [Fact]
    public void Level3SprayTongueAndGumTasksAndThePastelessBrushOpensThePasteGame()
    {
        Load("Level3", 4, Level3Objects);
        GameObject spray = Bar("mouth freshener spray_panel"), tongue = Bar("tongue cleaner_panel"), gum = Bar("gum cleaner_panel");
        Vector3 home = P(spray);
        for (int i = 0; i < 3; i++)
        {
            Drag(spray, F("smoke"));
            Wait(2.5f);
        }
        Assert.Equal(0.7f, F("smoke").transform.localScale.x, 3);
        Near(home, P(spray));
        Rub(tongue, F("tongue_dirst"), 11);
        Stroke(gum, 3.1f, 0.3f, Kids("gums").Select(P).ToArray());
        Assert.All(new[] { spray, tongue, gum }, t => Assert.True(Done(t)));

        UnityHost.Tap(Bar("toothbrush_minigame_panel"));
        Assert.True(named["toothpasteminigame"].activeSelf);
        Assert.False(gum.GetComponent<BoxCollider2D>().enabled);
        UnityHost.Tap(F("toothpasteminiclosebtn"));
        Assert.False(named["toothpasteminigame"].activeSelf);
        Assert.True(gum.GetComponent<BoxCollider2D>().enabled);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PasteGameTakesTheAskedIngredientsBlendsAndPutsPasteOnTheBrush()
    {
        Load("Level3", 4, Level3Objects);
        GameObject brush = Bar("toothbrush_minigame_panel"), cap = named["jug_cap"];
        UnityHost.Tap(brush);
        ToothPasteMinigame close = F("toothpasteminiclosebtn").GetComponent<ToothPasteMinigame>();
        List<Sprite> asked = close.ingredientsArr.Select(s => R(s).sprite).Distinct().ToList();
        GameObject other = close.totalingredientsArr.First(v => !asked.Contains(R(v).sprite));
        Vector3 home = P(other);
        foreach (GameObject v in close.totalingredientsArr.Where(v => asked.Contains(R(v).sprite)).Prepend(other))
        {
            Drag(v, F("jugedge"));
            Wait(2.2f);
        }
        Near(home, P(other));
        Assert.Equal(3, asked.Count);
        Assert.All(close.ingredientsArr, s => Assert.Equal(Color.gray, R(s).color));
        Assert.Equal(240f, cap.transform.eulerAngles.z, 1);
        UnityHost.Tap(cap);
        Drag(F("toothpaste_empty"), F("jug_pasteedge"));
        UnityHost.Tap(F("button_red"));
        Assert.True(R(F("button_green")).enabled);
        Wait(4);
        Assert.Equal(0f, cap.transform.eulerAngles.z, 1);
        Assert.False(named["toothpasteminigame"].activeSelf);
        Assert.True(R(named["paste_on brush"]).enabled);

        // With paste on it the brush cleans the six yellow patches.
        Kids("patches").ForEach(patch => Rub(brush, patch, 11));
        Assert.True(Done(brush));
        Assert.Empty(UnityHost.Errors);
    }

    // The tooth-fixing tool, two broken teeth and the replacement grid (J22) of Level1 (Level9) or Level4.
    static void FixParts<T>()
    {
        DragScript fix = Tool("tooth fixing tool_panel", 0, "tooth fixing tool", "hole").GetComponent<DragScript>();
        GameObject grid = O("TeethGrid", null, 0, 0);
        for (int i = 1; i <= 6; i++)
            Parts(O("gridtooth" + i, grid, i - 3.5f, 3.8f, "SB", typeof(T)), i > 3, "lock");
        As(O("teethselbgclose_btn", grid, 2.8f, 2.6f, "SBA", typeof(T)), "btnclickSound");
        As(named["starparticle"], "StarParticle");
        grid.SetActive(false);
        fix.teethArr = Enumerable.Range(0, 2).Select(i => Parts(O("broken tooth", null, i * 1.2f - 2, 0.3f, "SBA"), true, "dirt", "arrow")).ToList();
        O("AppLovinListner", null, 0, 0, "", typeof(AppLovinEventListner));
    }

    static void Level4Objects()
    {
        FixParts<Level4>();
        Dirt<Level4>("gums", "gum dirt", 4, 1.8f);
        Edge(Child(Tool("gum cleaner_panel", -2.4f, "gum cleaner_a", "drillsound")), "drillmachineedge", "S#drillmachineedge");
        Edge(Tool("mouth water sucking pipe", -1.2f, "pipe"), "pipeedge", "#mouthsuckeredge");
        Parts(O("teeth_for mouth water pipe", null, 1, -1, "SBA!-", typeof(Level4)), true, "arrow");
        O("mouthwater", null, 1, -1.5f);
        Edge(As(Tool("tooth xray tool_panel", 1.2f, "xray tool", "xraysound"), "xraypanel"), "xrayedge", "#brokentooth");
        GameObject xray = O("xray", null, 0, 0), game = As(O("xrayminigame", null, 8, 0), "xraymingame");
        Parts(Parts(O("teeth_skeleton", xray, 0, 0), true, "circle"), false, "skeletontooth");
        O("xraywindow", xray, 0, 0.37f, "", typeof(SpriteMask));
        O("brokentooth", O("character", null, 0, 0), 2.3f, 0.3f, "SBA!#brokentooth", typeof(Level4)).GetComponent<Level4>().WhiteToothSprite = UnityHost.Sprite("white tooth");
        // The X-ray puzzle (J21), off screen: eight tray teeth and the slots of the same names.
        List<GameObject> slots = Enumerable.Range(0, 8).Select(i => O("x" + i, game, i * 0.8f - 2.8f, 1.5f, "SA")).ToList();
        List<GameObject> tray = Enumerable.Range(0, 8).Select(i => O("x" + i, game, 2.8f - i * 0.8f, -2.5f, "SBA", typeof(XrayMinigame))).ToList();
        tray.ForEach(t => W(t.GetComponent<XrayMinigame>(), "traytoothArr", tray, "toothArr", slots));
    }

    [Fact]
    public void Level4DrillWaterAndToothFixTasks()
    {
        Load("Level4", 4, Level4Objects);
        GameObject gum = Bar("gum cleaner_panel"), pipe = Bar("mouth water sucking pipe");
        DragScript fix = Bar("tooth fixing tool_panel").GetComponent<DragScript>();
        Stroke(gum, 3.1f, 0.3f, Kids("gums").Select(P).ToArray());
        Drag(pipe, F("teeth_for mouth water pipe"), 0.5f);
        Wait(2.2f);
        Near(Vector3.zero, F("mouthwater").transform.localScale);
        Near(new Vector3(-2.52f, -3.15f), P(pipe));
        for (int i = 0; i < 2; i++)
        {
            Drag(fix.gameObject, fix.teethArr[i]);
            UnityHost.Tap(Child(fix.TeethGrid, i));
        }
        Assert.All(new[] { gum, pipe, fix.gameObject }, t => Assert.True(Done(t)));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void XrayToolOpensThePuzzleAndEightTeethChangeTheBrokenTooth()
    {
        Load("Level4", 4, Level4Objects);
        GameObject xtool = Bar("tooth xray tool_panel"), game = F("xrayminigame"), tooth = F("character/brokentooth");
        Drag(xtool, tooth);
        Wait(1.3f);
        Near(Vector3.zero, P(game));
        Assert.False(Bar("gum cleaner_panel").GetComponent<BoxCollider2D>().enabled);
        XrayMinigame puzzle = Child(game, 8).GetComponent<XrayMinigame>();
        GameObject first = puzzle.traytoothArr[0];
        Vector3 home = P(first);
        Drag(first, puzzle.toothArr[1]);
        Near(home, P(first));
        puzzle.traytoothArr.ForEach(t => Drag(t, puzzle.toothArr.First(s => s.name == t.name)));
        Wait(0.2f);
        Assert.NotNull(F("starparticle(Clone)"));
        Wait(2.1f);
        Assert.False(game.activeSelf);
        Assert.True(Bar("gum cleaner_panel").GetComponent<BoxCollider2D>().enabled);
        Assert.Same(tooth.GetComponent<Level4>().WhiteToothSprite, R(tooth).sprite);
        Assert.True(R(F("skeletontooth")).enabled);
        Assert.True(Done(xtool));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ToothGridOfLevel1AndLevel4ReplacesTheToothOrAsksAVideoForALockedOne()
    {
        for (int level = 1; level <= 4; level += 3)
        {
            UnityHost.Reset();
            Load("Level" + level, 4, level == 1 ? (Action)FixParts<Level9> : FixParts<Level4>);
            DragScript fix = Bar("tooth fixing tool_panel").GetComponent<DragScript>();
            GameObject tooth = fix.teethArr[0], locked = Child(fix.TeethGrid, 4), pick = Child(fix.TeethGrid, 1);
            Drag(fix.gameObject, tooth);
            UnityHost.Tap(locked);
            Assert.Equal("No Video Ad Available.Try Later.", MNPopup.Open.Message);
            AppLovin.MakeVideoReady();
            UnityHost.Tap(locked);
            Assert.Equal(new[] { "rewarded" }, AppLovin.Shown);
            Assert.Same(locked, F("AppLovinListner").GetComponent<AppLovinEventListner>().objselected);
            UnityHost.Tap(F("teethselbgclose_btn"));
            Assert.False(fix.TeethGrid.activeSelf);
            Assert.True(tooth.GetComponent<BoxCollider2D>().enabled);
            Drag(fix.gameObject, tooth);
            UnityHost.Tap(pick);
            Assert.False(fix.TeethGrid.activeSelf);
            Assert.Same(R(pick).sprite, R(tooth).sprite);
            Assert.Empty(UnityHost.Errors);
        }
    }

    // Six sprite holders of a brace.
    static GameObject Brace(GameObject parent, string name, float x, float y)
    {
        GameObject brace = O(name, parent, x, y, "A");
        for (int i = 0; i < 6; i++)
            O("slot", brace, i - 2.5f, 0, "S");
        return brace;
    }

    static void Level5Objects(bool open)
    {
        Type B = typeof(BracesFix);
        GameObject cream = Tool("braces cream_panel", -2, "bracescream", "hand icon"), icon = As(Tool("bracesminigame_icon", 2, "a"), "bracesminigameicon");
        Edge(cream, "creamedge", "#gumcreamedge");
        As(Tool("braces_panel", 0, "a"), "bracespanel").GetComponent<BoxCollider2D>().enabled = icon.GetComponent<BoxCollider2D>().enabled = false;
        GameObject tray = O("bracestray", null, 0, -5, "A"), character = O("character", null, 0, 0), creams = O("creams", null, 0, 0), teeth = O("teeth", null, 0, 0);
        // The braces sticker mini-game (J24): stickers scroll along row r3, the asked one shows in the corner.
        GameObject game = As(O("bracesminigame", null, 0, 0, "A"), "braceminigame"), rows = O("rows", game, 0, 0);
        W(As(O("r3", rows, -3.5f, 0, "", typeof(StickersManager)), "stickermanager").GetComponent<StickersManager>(),
            "StickersArr", Enumerable.Range(0, 6).Select(i => UnityHost.Sprite("sticker" + i)).ToList(), "StickerSelectedArr", new List<Sprite>());
        O("endpointobj", rows, 3.5f, 0);
        O("questionmark", game, -2.5f, 3.5f, "S");
        O("correctsticker", game, -2.5f, 3.5f, "S");
        As(Brace(game, "upperbrace", 0, -2.2f), "braceupper");
        As(Brace(game, "lowerbrace", 7, -2.2f), "bracelower");
        Prefab("stickerprefab", "SB").AddComponent<BracesMinigame>().correctSoundList = O("sounds", game, 0, 0, "AA").GetComponents<AudioSource>();
        O("wrongSound", game, 0, 0, "A");
        O("taskcompleteSound", game, 0, 0, "A");
        Prefab("wrongprefab", "S");
        Prefab("correctprefab", "S");
        for (int i = 0; i < 12; i++)
        {
            float x = i % 6 - 2.5f, y = i < 6 ? 3.2f : 2;
            GameObject c = O("cream", creams, x, y);
            O("braces cream_split", c, 0, 0, "SBA!-", B).transform.localScale = new Vector3(0.4f, 0.4f, 1);
            O("brace", teeth, x, y, "SBA!-#brace", B).GetComponent<BracesFix>().creamobject = Parts(c, true, "creamparticle", "arrow");
            Edge(O("brace_single big_panel", tray, x, i < 6 ? -3.2f : -4.3f, "SBA", typeof(DragScript)), "bracecollider", "");
        }
        O("bracescollider", null, 0, 0.6f, "B!", B);
        O("minigamecollider", null, 0, -1.5f, "B!", B);
        GameObject tray2 = As(O("tray2", null, -7, -1.54f, "SBA", B), "tray"), braces = O("braces", character, 0, 0.6f, "SBBA", typeof(DragScript), B);
        BoxCollider2D[] hold = braces.GetComponents<BoxCollider2D>();
        hold[1].isTrigger = true;
        hold[0].enabled = hold[1].enabled = false;
        GameObject crooked = O("crooked", character, 0, 1, "", typeof(BracesTeethFix));
        crooked.transform.rotation = Quaternion.Euler(0, 0, 20);
        W(crooked.GetComponent<BracesTeethFix>(), "time", 1f).enabled = false;
        O("righteeth", character, 0, 1.2f);
        BracesFix fix = W(braces.GetComponent<BracesFix>(), "upperbrace", Brace(character, "ub", 0, 1.2f), "lowerbrace", Brace(character, "lb", 0, 0), "teethArr", new List<GameObject> { crooked });
        O("bracestohide", character, 0, 0.6f);
        O("clock", null, -7, 1.55f, "A");
        O("ringsound", named["clock"], 0, 0, "A");
        W(O("needle", named["clock"], 0, 0, "A", typeof(Bracesclockanimation)).GetComponent<Bracesclockanimation>(), "rotationtime", 1f, "clockstaytime", 1f);
        As(O("hand icon", braces, 0, 0), "hand");
        foreach (GameObject hidden in new[] { O("bracesindicator", null, 0, 4), game, tray2, fix.upperbrace, fix.lowerbrace, named["clock"], named["hand"] })
            hidden.SetActive(hidden == game && open);
    }

    // Waits until the asked sticker shows and one like it (or, for a wrong tap, another) scrolls by, and taps it.
    static Sprite TapSticker(bool right)
    {
        StickersManager m = F("r3").GetComponent<StickersManager>();
        for (int f = 0; f < 60 * 30; f++)
        {
            UnityHost.Step();
            SpriteRenderer asked = R(m.correctsticker);
            GameObject s = m.transform.parent.parent.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => BracesMinigame.currenttag >= 0 && asked.color.a == 1
                && g.GetComponent<BracesMinigame>() != null && Math.Abs(P(g).x) < 3 && (R(g).sprite == asked.sprite) == right);
            if (s != null)
            {
                Sprite sprite = R(s).sprite;
                UnityHost.Tap(s);
                return sprite;
            }
        }
        throw new Exception("no sticker to tap came by");
    }

    [Fact]
    public void Level5CreamAndBracesTasksOpenTheStickerGame()
    {
        Load("Level5", 3, () => Level5Objects(false));
        GameObject cream = Bar("braces cream_panel"), panel = Bar("braces_panel");
        Kids("creams").ForEach(c => Rub(cream, Child(c), 3, 0.25f));
        Assert.True(Done(cream));
        Wait(1.1f);
        Drag(panel, F("bracescollider"), 0.8f);
        Wait(0.6f);
        List<GameObject> pieces = Kids("bracestray"), teeth = Kids("teeth");
        for (int i = 0; i < 12; i++)
            Drag(pieces[i], teeth[i], 0.8f);
        Wait(0.6f);
        Assert.All(teeth, t => Assert.True(R(t).enabled));
        Assert.True(Done(panel));
        Drag(Bar("bracesminigame_icon"), F("minigamecollider"), 0.8f);
        Assert.True(F("bracesminigame").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(UnityHost.Errors);
    }

    // Ends the level: the braces go on the character, the teeth straighten, the clock rings, the braces go on the tray.
    [Fact]
    public void StickerGameFillsTheBracesThatThenGoOnTheCharacter()
    {
        Load("Level5", 3, () => Level5Objects(true));
        GameObject upper = F("upperbrace"), braces = F("character/braces");
        TapSticker(false);
        Assert.NotNull(F("wrongprefab(Clone)"));
        Assert.True(F("wrongSound").GetComponent<AudioSource>().isPlaying);
        List<Sprite> tapped = new List<Sprite> { TapSticker(true) };
        Assert.NotNull(F("correctprefab(Clone)"));
        Wait(1.1f);
        Near(P(Child(upper)), P(Child(upper, 6)));
        tapped.AddRange(Enumerable.Range(1, 11).Select(i => TapSticker(true)));
        Wait(2.2f);
        Assert.Null(F("bracesminigame"));
        Assert.Equal(tapped, new[] { "ub", "lb" }.SelectMany(Kids).Select(t => R(t).sprite));
        Near(new Vector3(-2.32f, 1.55f), P(F("clock")));
        Assert.Equal(0f, F("crooked").transform.eulerAngles.z, 1);
        Wait(2.5f);
        Assert.True(F("ringsound").GetComponent<AudioSource>().isPlaying);
        Assert.True(braces.transform.Find("hand icon").gameObject.activeSelf);

        UnityHost.PointerDown(P(braces));
        Wait(0.6f);
        UnityHost.PointerMove(P(F("tray2")) + new Vector3(0.3f, -0.3f));
        UnityHost.PointerUp();
        Wait(3.5f);
        Assert.Equal("tray2", braces.transform.parent.name);
        Assert.True(Done(Bar("bracesminigame_icon")));
        Assert.Empty(UnityHost.Errors);
    }
}
