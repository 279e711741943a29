/*
 * Builds dentist level scenes in code and plays them with a simulated pointer, asserting on
 * sprites, stars, scenes and the levels' static counters. Each test registers a builder
 * (Level1Scene or Level2Scene, both on top of Shell), loads it, then drives tools with DragTo,
 * Move and Sweep while advancing time with RunSeconds. The helpers encode the geometry the level
 * scripts expect: a dragged tool sits at the pointer plus (-0.3, 0.3), and a tool's tagged tip
 * sits 0.6 above the tool. Marks is shared static state, filled by Level2Scene and read by the
 * level 2 test. Most tests end by requiring that no errors were logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

// Dentist levels 1 and 2 and the shell they share: tools dragged from the tray, tasks and their
// stars, balloons, the level-complete dialog, the home button and the throat germ mini-game.
public class DentistLevelTests : GameTest
{
    /// <summary>
    /// GameObject.Find skips inactive objects, so tests use this name to tell whether the dialog is
    /// showing.
    /// </summary>
    const string Dialog = "LevelCompleteDilogue";
    static readonly Type SR = typeof(SpriteRenderer), Box = typeof(BoxCollider2D), Audio = typeof(AudioSource);
    /// <summary>
    /// Nine germ script types in column order; GermGame gives germ i the type at index i, so the
    /// array length sets the germ count.
    /// </summary>
    static readonly Type[] Germs = { typeof(jump), typeof(jump2), typeof(jump3), typeof(Jump4), typeof(jump5), typeof(jump6), typeof(Jump7), typeof(jump8), typeof(jump2) };
    /// <summary>
    /// Cleared and refilled by each Level2Scene build: the first three are the brush marks and the
    /// last three the decay marks.
    /// </summary>
    static readonly List<SpriteRenderer> Marks = new List<SpriteRenderer>();

    /// <summary>
    /// xUnit builds a new instance for every test, so both levels' statics are reset before each
    /// test runs.
    /// </summary>
    public DentistLevelTests()
    {
        // The levels keep their progress in statics, which outlive scenes and host resets.
        Level9.Loaddefaultvalues();
        Level2.Loaddefaultvalues();
    }

    static GameObject Find(string name) { return GameObject.Find(name); }
    static SpriteRenderer Look(GameObject go) { return go.GetComponent<SpriteRenderer>(); }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }
    static Vector3 Star(GameObject tool) { return tool.transform.Find("star").localScale; }

    // A sprite with these components, placed under its parent.
    static GameObject Add(string name, Transform parent, float x, float y, params Type[] types)
    {
        // Every object gets a SpriteRenderer first, and takes its parent's z so children draw at
        // the parent's depth; a root object sits at z 0.
        GameObject go = Make(name, new Vector3(x, y, parent == null ? 0 : parent.position.z), types.Prepend(SR).ToArray());
        go.transform.parent = parent;
        return go;
    }

    static GameObject Trigger(GameObject go, float size)
    {
        go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    // A spot in the mouth: the level script, a trigger box and children (the last, its hint arrow).
    static T Spot<T>(string name, float x, float y, float size, params string[] children) where T : Component
    {
        // The trigger box's size is the spot's full width and height, so a 0.6 spot reaches 0.3
        // either side of its centre.
        GameObject go = Trigger(Add(name, null, x, y, Box, Audio, typeof(Animator), typeof(T)), size);
        foreach (string child in children.Concat(new[] { "arrow" }))
            Add(child, go.transform, x, y, typeof(ParticleSystem), typeof(Animator));
        return go.GetComponent<T>();
    }

    // A tray tool: panel sprite, its drag sprite as child 0, other children, the star it earns
    // (scale 0 until then) and, given a tag, its working tip 0.6 above it (on the drag sprite, if any).
    static GameObject Tool(string name, float x, float y, string tip, params string[] children)
    {
        // Parents the tool under "tools", so Shell must run before any tool is made.
        GameObject tool = Add(name, Find("tools").transform, x, y, Box, Audio, typeof(Animator), typeof(DragScript), typeof(Staranimation));
        foreach (string child in children)
            Look(Add(child, tool.transform, x, y, Audio)).enabled = false;
        GameObject star = Add("star", tool.transform, x, y, Audio);
        star.transform.localScale = Vector3.zero;
        Staranimation stars = tool.GetComponent<Staranimation>();
        stars.starobj = star;
        // The test that completes a task checks that the star ends exactly here, 0.4 right of and
        // 0.4 above the tool's start.
        stars.endpoint = new Vector3(x + 0.4f, y + 0.4f, 0);
        stars.enabled = false;
        if (tip != null)
            Trigger(Add("edge", children.Length > 0 ? tool.transform.GetChild(0) : tool.transform, x, y + 0.6f, Box), 0.3f).tag = tip;
        return tool;
    }

    // What every dentist level holds.
    static void Shell(int tasks, bool dialogUp)
    {
        // tasks becomes the counter's target, and dialogUp decides whether the completion dialog
        // is active from the start.
        MainCamera();
        Look(Make("admob-banner_bg", new Vector3(0, 4.6f, 5), SR)).enabled = false;
        Make("collidersmanager", Vector3.zero, typeof(CollidersManager));
        GameObject dialog = Make(Dialog, new Vector3(0, 0, -2));
        GameObject thanks = Add("button_thanks", Add("panel", dialog.transform, 0, 0).transform, 0, -1.5f, Box, Audio, typeof(LevelCompleteDialogue));
        thanks.GetComponent<LevelCompleteDialogue>().btnclickSound = thanks.GetComponent<AudioSource>();
        dialog.SetActive(dialogUp);
        // One balloon, spawned at (-1, -6) and moving for 2.5 s; the first test checks it has
        // climbed above y -5 after 1.1 s.
        GameObject balloons = Prefab("baloons");
        GameObject bubble = Add("b0", balloons.transform, 0, 0);
        BaloonsParticle particle = balloons.AddComponent<BaloonsParticle>();
        particle.bubblesArr = new List<GameObject> { bubble };
        particle.SpawnPointsArr = new List<Vector2> { new Vector2(-1, -6) };
        particle.MoveTimeArr = new List<float> { 2.5f };
        TaskCompleteParticle counter = Make("taskcompleteparticle", Vector3.zero, typeof(TaskCompleteParticle)).GetComponent<TaskCompleteParticle>();
        counter.targettaskcount = tasks;
        counter.baloonparticle = balloons;
        counter.LevelCompletedilogue = dialog;
        HombtnScript home = Add("home", null, -2.8f, 4.4f, Box, Audio, typeof(HombtnScript)).GetComponent<HombtnScript>();
        // The home test expects the scene named here after the fade.
        home.Levelname = "Main";
        home.showbanner = true;
        Make("tools", Vector3.zero);
    }

    static void Level1Scene()
    {
        // Level 1 finishes after four completed tasks.
        Shell(4, false);
        GameObject remover = Tool("teeth remover_panel", 0.55f, -3.74f, null, "remover_drag");
        GameObject fixer = Tool("tooth fixing tool_panel", 1.8f, -3.7f, null, "fixer_drag", "hole");
        // The fixer starts unusable and gray; the level 1 test expects it to turn white once both
        // teeth are pulled.
        fixer.GetComponent<BoxCollider2D>().enabled = fixer.GetComponent<Animator>().enabled = false;
        Look(fixer).color = Color.gray;
        Tool("mouth water sucking pipe", -2.52f, -3.15f, "mouthsuckeredge");
        Tool("broken teeth picker_tool", -0.9f, -3.7f, "pickertooth", "broken teeth picker_A", "broken teeth picker_B");
        foreach (string side in new[] { "top", "bot" })
        {
            float y = side == "top" ? 1.5f : -0.5f;
            // Each side has a broken tooth and its puller on the same point; the puller's top and
            // bottom fields both name that tooth, so either field finds it.
            Level9 tooth = Spot<Level9>("broken tooth_" + side, 0.5f, y, 0.6f), puller = Spot<Level9>(side == "top" ? "teeth remover_large" : "teeth remover_largebot", 0.5f, y, 0.6f);
            puller.teethbrokentop = puller.teethbrokenbottom = tooth.gameObject;
            puller.teethremoverpanel = remover;
            puller.teethfixtoolpanel = fixer;
            // The puller stays hidden until the remover is dropped on its tooth.
            puller.gameObject.SetActive(false);
            tooth.GetComponent<Animator>().enabled = false;
            tooth.teethremovertop = tooth.teethremoverbottom = puller.gameObject;
            tooth.brokentootharrow = tooth.transform.Find("arrow").gameObject;
        }
        Level9 pipeSpot = Spot<Level9>("teeth_for mouth water pipe", -1.95f, -0.95f, 1f);
        pipeSpot.mouthwater = Add("mouth water", null, -1.95f, -0.6f);
        Level9 tray = Spot<Level9>("tray2", -6f, -1.83f, 1f);
        tray.ToothArr = Enumerable.Range(1, 3).Select(i => Prefab("tooth piece " + i)).ToList();
        for (int i = 1; i <= 3; i++)
            Spot<Level9>("broken tooth_in mouth_" + i, -2.2f + 1.1f * i, 2.2f, 0.5f).tray = tray.gameObject;
        DragScript fixing = fixer.GetComponent<DragScript>();
        // Four teeth at x -1.8, -0.6, 0.6 and 1.8, each with a dirt child and the spot's arrow.
        fixing.teethArr = Enumerable.Range(0, 4).Select(i => Spot<ParticleSystem>("tooth" + i, -1.8f + 1.2f * i, 0.4f, 0.6f, "dirt").gameObject).ToList();
        fixing.TeethGrid = Make("teethgrid", new Vector3(0, 0, -1));
        for (int i = 1; i <= 6; i++)
        {
            // Six choices at x -2.5 to 2.5 in steps of 1; each sprite is named gridtoothN, which
            // the test compares with the fixed tooth's sprite.
            GameObject grid = Add("gridtooth" + i, fixing.TeethGrid.transform, i - 3.5f, 3.2f, Box, typeof(Level9));
            Look(grid).sprite = UnityHost.Sprite("gridtooth" + i);
            Look(Add("lock", grid.transform, i - 3.5f, 3.2f)).enabled = false;
        }
        fixing.TeethGrid.SetActive(false);
    }

    // The throat germ mini-game, hidden until the bar fills: nine germs, each in its own column.
    static GameObject GermGame()
    {
        GameObject game = Make("germminigame", new Vector3(0, 0, -1));
        Add("throat mini game_bg_A", game.transform, 0, 0, Audio);
        Image front = Add("front", game.transform, 0, 4, typeof(Image)).GetComponent<Image>();
        front.fillAmount = 0f;
        for (int i = 1; i <= 3; i++)
            Look(Add("germ" + i + "_die sprite", game.transform, 3, 3)).sprite = UnityHost.Sprite("germ" + i + " dead");
        for (int i = 0; i < Germs.Length; i++)
        {
            // Germ i stands in column x = -2.4 + 0.6i, and its three spawn points climb that
            // column at y 2, 2.6 and 3.2.
            float x = -2.4f + 0.6f * i;
            GameObject germ = Add("germ" + i, game.transform, x, 2, typeof(Animator), Audio, typeof(CircleCollider2D), typeof(MoveGerms), Germs[i]);
            germ.GetComponent<MoveGerms>().SpawnPointsArr = Enumerable.Range(0, 3).Select(j => new Vector2(x, 2 + 0.6f * j)).ToList();
            // Expects the germ script, the last type added, to be the last MonoBehaviour on the
            // object.
            MonoBehaviour script = germ.GetComponents<MonoBehaviour>().Last();
            // The germ scripts are different types, so the bar image goes into each one's public
            // field named front by reflection.
            script.GetType().GetField("front").SetValue(script, front);
            // Only scripts of type jump also get the game object as back.
            if (script is jump)
                ((jump)script).back = game;
        }
        game.SetActive(false);
        return game;
    }

    static void Level2Scene(int tasks, bool dialogUp)
    {
        Shell(tasks, dialogUp);
        // The arrow starts hidden; the first test expects it to show while the candy tool is held
        // and to hide after 2 s.
        GameObject arrow = Add("candy arrow", null, -2.2f, -2.7f, typeof(ArrowAnimation));
        Look(arrow).enabled = false;
        Tool("candy cleaning tool_panel", -2.2f, -3.7f, "candypluckeredge", "candy_drag").GetComponent<DragScript>().arrowList = new List<GameObject> { arrow };
        // Seven candies in a row at y 1, x from -1.8 to 1.8 in steps of 0.6.
        for (int i = 1; i <= 7; i++)
            Spot<Level2>("candy piece_" + i, -2.4f + 0.6f * i, 1f, 0.4f);
        // No tip: the throat tool is found by its own tag, and the tests drop the tool itself on
        // the tongue.
        GameObject throat = Tool("throat_tool", -0.8f, -3.7f, null, "throat_drag");
        throat.tag = "magnifyingglass";
        GameObject barbg = Add("bar_bg", null, 2.8f, 0);
        GameObject barfill = Add("barfill", barbg.transform, 2.8f, -1);
        // The bar starts empty, with y scale 0, and the whole bar stays hidden until the throat
        // tool is held.
        barfill.transform.localScale = new Vector3(1, 0, 1);
        barbg.SetActive(false);
        throat.GetComponent<DragScript>().barbg = barbg;
        Level2 tongue = Spot<Level2>("tonguecollider", 0, -0.2f, 0.6f);
        // The tongue collider hangs under a separate "tongue" object, which the germ test expects
        // to be deactivated when the mini-game ends.
        tongue.transform.parent = Add("tongue", null, 0, -0.2f).transform;
        tongue.barfill = barfill;
        tongue.germminigame = GermGame();
        Tool("toothbrush_panel", 0.6f, -3.7f, "toothbrushedge", "brush_drag", "brushsound");
        Tool("decayed teeth fixer_panel", 2.0f, -3.7f, "drillmachineedge", "drill_drag", "sound");
        GameObject starparticle = Prefab("starparticle");
        Marks.Clear();
        for (int i = 0; i < 6; i++)
        {
            // Brush marks sit at x -1.5, 0 and 1.5 on y -1.4; decay marks sit at the same x values
            // (1.5i - 6 for i = 3 to 5) on y 2.4.
            Level2 mark = i < 3 ? Spot<Level2>("dirty tooth_bottom", 1.5f * i - 1.5f, -1.4f, 0.5f, "brushparticle") : Spot<Level2>("tooth decayed area", 1.5f * i - 6f, 2.4f, 0.5f, "piecesparticle");
            mark.starparticle = starparticle;
            Marks.Add(Look(mark.gameObject));
        }
    }

    static void Load(string level, Action build)
    {
        // Registers the builder under the scene name, so later scene changes back to this name can
        // rebuild the level.
        RegisterScene(level, build);
        LoadFirstScene(level);
        // Advances once before the test acts.
        Step();
    }

    // Moves the held pointer there over 12 frames, then holds it there that many seconds.
    static void Move(float x, float y, float hold = 0f)
    {
        // Starts from where the pointer already is, so moves chain smoothly.
        Vector3 from = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        for (int i = 1; i <= 12; i++)
            PointerMove(Vector3.Lerp(from, new Vector3(x, y, 0), i / 12f));
        RunSeconds(hold);
    }

    // Drags the tool to the point (it sits 0.3 left of and 0.3 above the pointer) and lets go.
    static void DragTo(GameObject tool, float x, float y, float hold = 0f)
    {
        PointerDown(tool.transform.position);
        // Pointer and tool differ by (-0.3, 0.3), so aiming the pointer at (x + 0.3, y - 0.3)
        // lands the tool on (x, y).
        Move(x + 0.3f, y - 0.3f, hold);
        PointerUp();
    }

    // The candy tool's tip sweeps over the first n candies.
    static void Sweep(int n)
    {
        // With the 0.6 tip, the tip sits at pointer + (-0.3, 0.9): a pointer at y 0.1 puts it on
        // the candy row at y 1.
        PointerDown(Find("candy cleaning tool_panel").transform.position);
        // Pointer x -1.9 puts the tool at -2.2, its own starting column, just left of the first
        // candy.
        Move(-1.9f, 0.1f);
        // For n = 7 the pointer ends at x 2.1, so the tool and tip reach x 1.8, the seventh candy.
        Move(-1.5f + 0.6f * (n - 1), 0.1f);
        PointerUp();
    }

    [Fact]
    public void ToolFollowsPointerGoesBackAndAFinishedTaskGivesStarBalloonsThenDialog()
    {
        // One task, so clearing the candies alone finishes the level.
        Load("Level2", () => Level2Scene(1, false));
        GameObject tool = Find("candy cleaning tool_panel");
        SpriteRenderer panel = Look(tool), drag = Look(tool.transform.GetChild(0).gameObject), arrow = Look(Find("candy arrow"));
        Vector3 start = tool.transform.position;

        PointerDown(start);
        Assert.True(!panel.enabled && drag.enabled && drag.sortingOrder == 15 && arrow.enabled);
        PointerMove(new Vector3(1, -2, 0));
        // Pointer at (1, -2) puts the tool at (0.7, -1.7), the offset DragTo relies on.
        Assert.Equal(new Vector3(0.7f, -1.7f, 0), tool.transform.position);
        RunSeconds(2f);
        Assert.False(arrow.enabled);
        PointerUp();
        Assert.True(tool.transform.position == start && panel.enabled && !drag.enabled);

        Sweep(7);
        Transform balloon = Find("baloons(Clone)").transform.GetChild(0);
        RunSeconds(1.1f);
        Assert.True(balloon.position.y > -5f);
        Transform star = tool.transform.Find("star");
        Assert.True(star.localScale == Vector3.one && star.position == start + new Vector3(0.4f, 0.4f, 0) && star.GetComponent<AudioSource>().isPlaying);
        RunSeconds(1.7f);
        // The dialog is still absent 2.8 s after the sweep and has appeared by 3.2 s, when the
        // balloon is already destroyed.
        Assert.Null(Find(Dialog));
        RunSeconds(0.4f);
        Assert.True(Find(Dialog) != null && balloon == null);
        Assert.Empty(Errors);
    }

    [Fact]
    public void ThanksResetsTheLevelAndFadesToSelection()
    {
        // Four tasks, so three candies leave the level unfinished while the dialog is already up.
        Load("Level2", () => Level2Scene(4, true));
        Sweep(3);
        Assert.Equal(3, Level2.candiescount);

        GameObject thanks = Find("button_thanks");
        Tap(thanks);
        // Right after the tap the scene has not changed yet; it switches to selection within 0.6
        // s.
        Assert.True(Level2.candiescount == 0 && Find(Dialog) == null && thanks.GetComponent<AudioSource>().isPlaying && Scene == "Level2");
        RunSeconds(0.6f);
        Assert.Equal("selectionscene", Scene);
        Assert.Empty(Errors);
    }

    [Fact]
    public void HomeFadesToItsSceneButNotWhileLevelCompleteIsUp()
    {
        Load("Level2", () => Level2Scene(4, true));
        Sweep(3);
        Tap(Find("home"));
        RunSeconds(1f);
        // With the completion dialog up, home does nothing: the scene, the count and the banner
        // flag stay unchanged.
        Assert.True(Scene == "Level2" && Level2.candiescount == 3 && !AdmobIntersitialLoader.BannerShown);

        Load("Level2", () => Level2Scene(4, false));
        GameObject home = Find("home");
        Tap(home);
        Assert.True(Level2.candiescount == 0 && AdmobIntersitialLoader.BannerShown && home.GetComponent<AudioSource>().isPlaying);
        RunSeconds(0.6f);
        Assert.Equal("Main", Scene);
        Assert.Empty(Errors);
    }

    [Fact]
    public void Level1PullsTeethSucksWaterPicksPiecesAndFixesTeeth()
    {
        Load("Level1", Level1Scene);
        GameObject remover = Find("teeth remover_panel"), fixer = Find("tooth fixing tool_panel");

        // The bottom tooth first: it lies on the way up. Three taps, each a 1.25 s wobble, pull one.
        foreach (string side in new[] { "bot", "top" })
        {
            Vector3 broken = Find("broken tooth_" + side).transform.position;
            // The bottom tooth goes first.
            DragTo(remover, broken.x, broken.y);
            Assert.False(remover.activeSelf);
            GameObject large = Find(side == "top" ? "teeth remover_large" : "teeth remover_largebot"), falling = Find("broken tooth_" + side);
            for (int i = 0; i < 3; i++)
            {
                Tap(large);
                RunSeconds(1.4f);
            }
            // After three wobbles the puller hides, the remover returns and the tooth drops with
            // its animator on.
            Assert.True(!large.activeSelf && remover.activeSelf && falling.GetComponent<Animator>().enabled && Look(falling).enabled && falling.transform.position.y < broken.y);
        }
        Assert.Equal(Color.white, Look(fixer).color);

        GameObject pipe = Find("mouth water sucking pipe");
        // The tool is dropped at (-1.75, -1.75), its tip 0.6 higher, and is then expected to snap
        // onto the pipe spot.
        DragTo(pipe, -1.75f, -1.75f);
        Assert.Equal(new Vector3(-1.95f, -0.95f, 0), pipe.transform.position);
        RunSeconds(2.1f);
        Assert.True(Find("mouth water").transform.localScale == Vector3.zero && pipe.transform.position == new Vector3(-2.52f, -3.15f, 0));
        // Pulling both teeth earns the remover its star.
        Assert.True(pipe.GetComponent<DragScript>() != null && Star(remover) == Vector3.one);

        GameObject picker = Find("broken teeth picker_tool"), tray = Find("tray2");
        for (int i = 1; i <= 3; i++)
        {
            Vector3 piece = Find("broken tooth_in mouth_" + i).transform.position;
            PointerDown(picker.transform.position);
            // Pointer (x + 0.3, y - 0.9) puts the tool 0.6 below the piece, so the tip sits on it
            // for 1.1 s.
            Move(piece.x + 0.3f, piece.y - 0.9f, 1.1f);
            // This move ends with the tip at y -1.83, the tray's height.
            Move(-2.3f, -2.73f, 1.1f);
            PointerUp();
            Assert.Equal(i, Enumerable.Range(0, tray.transform.childCount).Count(k => tray.transform.GetChild(k).name.StartsWith("tooth piece")));
            // The picker's star appears only after the third piece reaches the tray.
            Assert.Equal(i == 3 ? 1f : 0f, Star(picker).x);
        }

        for (int i = 0; i < 4; i++)
        {
            GameObject tooth = Find("tooth" + i);
            DragTo(fixer, tooth.transform.position.x, tooth.transform.position.y);
            Tap(Find("gridtooth" + (i + 1)));
            // Choosing a grid tooth hides the grid and gives the fixed tooth that grid tooth's
            // sprite.
            Assert.True(Find("teethgrid") == null && Look(tooth).sprite.name == "gridtooth" + (i + 1));
        }
        RunSeconds(3.1f);
        Assert.True(Find(Dialog) != null && Star(fixer) == Vector3.one);
        Assert.Empty(Errors);
    }

    [Fact]
    public void Level2RemovesCandiesChecksThroatBrushesAndDrillsDecay()
    {
        Load("Level2", () => Level2Scene(4, false));
        Sweep(7);

        // Leaving the tongue before the bar is full empties it; a full bar opens the germ game (J17).
        GameObject throat = Find("throat_tool");
        Transform bar = throat.GetComponent<DragScript>().barbg.transform.GetChild(0);
        // A 1 s hold on the tongue leaves the bar unfilled, so on release its y scale is 0.
        DragTo(throat, 0, -0.2f, 1f);
        Assert.Equal(0f, bar.localScale.y);
        DragTo(throat, 0, -0.2f, 3.2f);
        Assert.NotNull(Find("germminigame"));

        PointerDown(Find("toothbrush_panel").transform.position);
        foreach (SpriteRenderer dirt in Marks.Take(3))
        {
            float x = dirt.transform.position.x + 0.3f;
            // Tool x equals the mark's x; pointer y -2.9 puts the tip at -2.0, 0.6 below the mark.
            Move(x, -2.9f);
            for (int stroke = 0; stroke < 8 && dirt.color.a > 0f; stroke++)
            {
                // Pointer y -2.3 brings the tip up to -1.4, the mark's row, so each stroke rubs
                // over the mark.
                Move(x, -2.3f);
                Move(x, -2.9f);
            }
            Assert.True(dirt.color.a <= 0f);
        }
        PointerUp();

        PointerDown(Find("decayed teeth fixer_panel").transform.position);
        foreach (SpriteRenderer decay in Marks.Skip(3))
        {
            // Pointer y 1.5 puts the tip at 2.4, the decay row, held for 3.2 s per mark.
            Move(decay.transform.position.x + 0.3f, 1.5f, 3.2f);
            Assert.True(decay.color.a <= 0f);
        }
        PointerUp();
        RunSeconds(0.6f);
        foreach (string tool in new[] { "candy cleaning tool_panel", "toothbrush_panel", "decayed teeth fixer_panel" })
            Assert.Equal(Vector3.one, Star(Find(tool)));
        Assert.Empty(Errors);
    }

    [Fact]
    public void TappedGermsDieAndFillTheBarAndAFullBarClosesTheGame()
    {
        // One task: the germ game's end alone is expected to bring the balloons.
        Load("Level2", () => Level2Scene(1, false));
        DragTo(Find("throat_tool"), 0, -0.2f, 3.2f);
        GameObject game = Find("germminigame"), tongue = Find("tongue"), bg = Find("throat mini game_bg_A");
        Image bar = Find("front").GetComponent<Image>();

        // Each germ counts once: the second tap on germ0 adds nothing.
        for (int i = 0; i < 8; i++)
            Tap(Find("germ" + i));
        Tap(Find("germ0"));
        // Eight germs tapped; the repeated germ0 tap adds nothing.
        Assert.Equal(0.90f, bar.fillAmount, 3);
        RunSeconds(1.2f);
        Assert.True(game.activeSelf);
        // Germs 0, 1 and 5 show dead sprites.
        Assert.Equal(new[] { "germ1 dead", "germ3 dead", "germ2 dead" }, new[] { 0, 1, 5 }.Select(i => Look(Find("germ" + i)).sprite.name));
        Assert.True(Look(Find("germ0")).material.color.a <= 0f);

        Tap(Find("germ8"));
        Assert.True(bar.fillAmount >= 0.99f);
        RunSeconds(1.1f);
        // The last germ fills the bar; 1.1 s later the game hides, its background is destroyed and
        // the tongue is deactivated.
        Assert.True(!game.activeSelf && bg == null && !tongue.activeSelf && Find("baloons(Clone)") != null);
        RunSeconds(1f);
        Assert.Equal(Vector3.one, Star(Find("throat_tool")));
        Assert.Empty(Errors);
    }
}
