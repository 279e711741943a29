/*
 * Builds each of the five doctor levels in code from objects made by Make, wiring the game's
 * scripts by hand through their public fields. Each level is then played with pointer input, frame
 * steps and timed runs from the statically imported UnityHost. Play, used by levels 2 to 5, loads
 * the scene, lets the story card arrive and taps it away. Each test then works the tools in order,
 * because the end of one task shows or enables the next tool. The checks cover the face
 * expression, object state, PlayerPrefs keys, scene changes and an empty error list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;
using Face = CharacterExpressions.EXPRESSION;
using GO = UnityEngine.GameObject;

// The five doctor levels (their scene names are not in the code), from the story card to the end.
// "prop" stands for the bars, sounds and arrows that the scripts only show and hide.
public class DoctorLevelTests : GameTest
{
    /// <summary>
    /// Component shorthands for Obj. Passing one twice, as in AU, AU, gives the object two of that
    /// component, which Box picks by index.
    /// </summary>
    static readonly Type SR = typeof(SpriteRenderer), AU = typeof(AudioSource), BC = typeof(BoxCollider2D);

    /// <summary>
    /// The current level's objects, set while its scene is built. xUnit makes a new instance per
    /// test, so they start empty. Unity's == reports a destroyed object as null, which is how
    /// checks such as tray == null confirm removal.
    /// </summary>
    GO face, kid, tray, spoon, holder, part, towel, dust, cream, glass, germs, happy, sad, bg, plucker, done, stetho, thermo, ice, iceIn, sLip, cotton, xray, bones, home, plaster, place, game, eyes, eat;
    Image heat;
    /// <summary>
    /// Filled in build order, which is also the order the tests play them in.
    /// </summary>
    readonly List<GO> bees = new(), insects = new(), wounds = new(), pieces = new(), slots = new(), fruits = new();

    /// <summary>
    /// Creates the object at (x, y, 0) with the given components.
    /// </summary>
    static GO Obj(string name, float x, float y, params Type[] types) { return Make(name, V(x, y), types); }
    static GO Off(GO go) { go.SetActive(false); return go; }
    static GO Tag(GO go, string tag) { go.tag = tag; return go; }
    static GO In(GO child, GO parent) { child.transform.parent = parent.transform; return child; }
    static T Get<T>(GO go) { return go.GetComponent<T>(); }
    static Vector3 At(GO go, float dx = 0, float dy = 0) { return go.transform.position + V(dx, dy); }
    static Face Mood(GO face) { return Get<CharacterExpressions>(face).CurrentFaceExpression; }
    /// <summary>
    /// Presses at the tool's current position and moves the pointer without releasing, so the
    /// caller can step frames while the tool is held.
    /// </summary>
    static void Hold(GO tool, Vector3 pointer) { PointerDown(At(tool)); PointerMove(pointer); }

    static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
    static GO Spr(string name, float x, float y) { GO go = Obj(name, x, y, SR); Get<SpriteRenderer>(go).sprite = Sprite(name); return go; }
    /// <summary>
    /// Each bar is an Image at (3, 4) starting at fill 0; tests read fillAmount to see progress.
    /// </summary>
    static Image Bar(string name) { Image image = Get<Image>(Obj(name, 3, 4, typeof(Image))); image.fillAmount = 0; return image; }
    /// <summary>
    /// Every level using it opens with a dialogue_bg and a story card at (0, -3) carrying the story
    /// script T. Play expects the card at the origin after 30 steps and both objects gone after a
    /// tap.
    /// </summary>
    static T Story<T>() { Obj("dialogue_bg", 0, 0); return Get<T>(Obj("story card", 0, -3, SR, BC, typeof(T))); }

    /// <summary>
    /// Picks the i-th BoxCollider2D, in the order the types were passed to Obj.
    /// </summary>
    static BoxCollider2D Box(GO go, int i, bool trigger, bool on = true) { BoxCollider2D box = go.GetComponents<BoxCollider2D>()[i]; box.isTrigger = trigger; box.enabled = on; return box; }

    GO Begin()
    {
        MainCamera();
        // The face carries CharacterExpressions with sad, hurt and happy sprites; Mood reads its
        // current expression.
        face = Obj("face", 0, 4.5f, SR, AU, typeof(CharacterExpressions));
        Get<CharacterExpressions>(face).ExpressionSprtList = new() { Sprite("sad"), Sprite("hurt"), Sprite("happy") };
        // The shared prop starts hidden at (9, 9).
        return Off(Obj("prop", 9, 9));
    }

    // The medicine spoon; its holder's CCMoveTo takes it away at the end.
    GO Spoon(float x, float y, params Type[] types)
    {
        // The holder, named spoon, starts hidden with its CCMoveTo off but set to move to (x, -9)
        // in 1 s; the level 3 test expects it at y -9 at the end.
        holder = Off(Obj("spoon", x, y, typeof(CCMoveTo)));
        Get<CCMoveTo>(holder).enabled = false;
        Get<CCMoveTo>(holder).create(V(x, -9), 1, false);
        // The filled spoon is a child at the same point, so it moves with the holder.
        return spoon = In(Obj("spoon-filled", x, y, types), holder);
    }

    static void Play(string scene, Action build)
    {
        // 30 steps let the story card arrive before it is checked at the origin.
        RegisterScene(scene, build); LoadFirstScene(scene); Step(30);
        GO card = GO.Find("story card");
        Assert.Equal(Vector3.zero, At(card));
        Tap(card);
        Assert.Null(GO.Find("dialogue_bg") ?? GO.Find("story card"));
        Step();
    }

    // The held tool goes on and off the spot: one trigger entry a time.
    static void Rub(Vector3 on, Vector3 off, int times)
    {
        // Each on-off pair gives one trigger entry, so times counts entries; the towel tasks use
        // 34.
        for (int i = 0; i < times; i++) { PointerMove(on); PointerMove(off); }
    }

    void Doctor1()
    {
        // Nine germ scripts, with jump3 used twice; germ i gets kinds[i].
        Type[] kinds = { typeof(jump), typeof(jump2), typeof(jump3), typeof(jump5), typeof(jump6), typeof(jump8), typeof(Jump4), typeof(Jump7), typeof(jump3) };
        GO prop = Begin(), jBack = Off(Obj("germ bar", 0, 4, typeof(UnlockerLevel2)));
        Image germBar = Bar("germ bar front");
        Obj("throat_kid", 0, 1, SR, BC);
        foreach (string n in new[] { "germ1", "germ2", "germ3" })
            Spr(n + "_die sprite", 9, 9);
        sad = Spr("level 1_kid_lips_sad", 0, 3);
        happy = Off(Obj("lips happy", 0, 3));
        UnlockerLevel2 u = Get<UnlockerLevel2>(jBack);
        u.Front = germBar; u.smLip = happy; u.sdLip = sad; u.homeButton = u.snd = u.part = prop;
        germs = Off(Obj("jerms", 0, 0));
        // Nine germs, five per row: columns at x -3 to 3 in steps of 1.5 and rows at y -1 and
        // -2.5, all under the hidden jerms parent.
        for (int i = 0; i < kinds.Length; i++)
        {
            GO germ = In(Obj("germ" + i, -3 + 1.5f * (i % 5), -1 - 1.5f * (i / 5), SR, typeof(Animator), AU, typeof(CircleCollider2D), kinds[i]), germs);
            // The germ script is the germ's only MonoBehaviour, so index 0 finds it, and its
            // public front field is set to the bar by reflection.
            kinds[i].GetField("front").SetValue(germ.GetComponents<MonoBehaviour>()[0], germBar);
        }
        glass = Obj("glass", 2.24f, -2.81f, SR, BC, AU, AU, typeof(MagnifyingGlassScript));
        MagnifyingGlassScript m = Get<MagnifyingGlassScript>(glass);
        m.hButton = m.back = prop; m.front = Bar("glass bar"); m.jerms = germs; m.jBack = jBack;
    }

    [Fact]
    public void Level1ThroatCheckSavesAndGoesToMap()
    {
        RegisterScene("doctor1", Doctor1);
        LoadFirstScene("doctor1");
        Step();

        // The glass is held at (0.55, 0.4). After 100 steps the germs are still hidden; by 120
        // they show and the glass hides.
        Hold(glass, V(0.55f, 0.4f)); Step(100);
        Assert.False(germs.activeSelf);
        Step(20);
        Assert.True(germs.activeSelf && !glass.activeSelf);
        PointerUp();

        // Tapping all nine germs is expected to swap the lips to happy and set SavedLeve1.
        for (int i = 0; i < germs.transform.childCount; i++)
            Tap(germs.transform.GetChild(i).gameObject);
        Assert.True(happy.activeSelf && !sad.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve1"));
        // The scene is expected to still be doctor1 after 2.5 s and to be Map 1.5 s later.
        RunSeconds(2.5f);
        Assert.Equal("doctor1", Application.loadedLevelName);
        RunSeconds(1.5f);
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Empty(Errors);
    }

    void Doctor2()
    {
        Sprite open = Sprite("plucker out"), shut = Sprite("plucker in");
        GO prop = Begin();
        // Background audio starts disabled; the test expects it on after the story card.
        Get<AudioSource>(bg = Obj("level 2_BG", 0, 0, AU)).enabled = false;
        Spr("bee_die_smoke", 9, 9);
        StoryMove story = Story<StoryMove>();
        // bees is the same list object that is filled at the end of the build, so the story script
        // sees all four.
        story.bees = bees; story.smoke = prop;
        plucker = Off(Obj("plucker", -2.39f, 2.58f, SR, AU, BC, BC, typeof(PluckerL2)));
        Get<SpriteRenderer>(plucker).sprite = shut;
        // The plucker's second box is a trigger that starts off.
        Box(plucker, 1, true, false);
        Get<PluckerIn>(Obj("plucker in", 9, -9, typeof(PluckerIn))).plucker = plucker;
        TrayL2 t2 = Get<TrayL2>(tray = Obj("tray 1", -5.21f, -1.64f, SR, BC, typeof(TrayL2)));
        t2.pluckerIn = shut; t2.trayInsect = Spr("insect_Trary", -4, 4); t2.kanta = prop;
        foreach (string n in new[] { "insect_", "insect_1", "insect_2", "insect_3" })
        {
            // Four insects in a 2 by 2 block: x 1 and 2.5, y 1.5 for the first two and 0 for the
            // others.
            insects.Add(Obj(n, 1 + 1.5f * (insects.Count % 2), insects.Count < 2 ? 1.5f : 0, SR, AU, BC, typeof(InsectScript)));
            InsectScript s = Get<InsectScript>(insects[insects.Count - 1]);
            s.pluckerOut = open; s.pluckerIn = shut; s.plucker = plucker; s.myTray = tray; s.FaceExpressionObject = face; s.ouchSound = Get<AudioSource>(face);
        }
        PluckerL2 p = Get<PluckerL2>(plucker);
        p.arrows = new() { prop }; p.duration = 1; p.FaceExpressionObject = face;
        Box(dust = Obj("dust", -1, -1, SR, BC, typeof(DustFade)), 0, true);
        Get<DustFade>(dust).front = Bar("towel bar");
        Cream c = Get<Cream>(cream = Tag(Off(Obj("cream", -2.47f, 2.58f, SR, AU, BC, typeof(Cream))), "Cream"));
        c.creamOpen = Sprite("cream open"); c.creamClose = Sprite("cream shut"); c.arrows = new(); c.duration = 1;
        // The towel is also the plucker's towel field and starts hidden.
        Towel3Move tw = Get<Towel3Move>(towel = p.towel = Off(Obj("towel", -2.3f, 2.58f, SR, AU, BC, typeof(Towel3Move))));
        tw.dSound = tw.back = prop; tw.dust = dust; tw.cream = cream;
        for (int i = 0; i < 7; i++)
        {
            // Seven stings at y -4, from x -3.3 to 3.3, tagged Wnd with their boxes off.
            wounds.Add(Tag(Obj("sting" + i, -3.3f + 1.1f * i, -4, SR, AU, BC, typeof(WoundClear)), "Wnd"));
            Box(wounds[i], 0, true, false);
        }
        // The kid's only box is solid and starts off; the kid is tagged Kid.
        Box(kid = Tag(Obj("level 2_kid", 1, 3.5f, BC), "Kid"), 0, false, false);
        SpoonScript sp = Get<SpoonScript>(spoon = Obj("spoon-filled", 1.71f, -1.64f, SR, AU, AU, BC, BC, typeof(SpoonScript)));
        // The spoon script starts disabled; the test expects it on after the cream step.
        sp.enabled = false; sp.LipsOpen = prop; sp.FaceExpressionObject = face; sp.levelcompletedialogue = done = Off(Obj("complete", 0, 0));
        // Built last, the bees are on top where they fly over other things.
        for (int i = 0; i < 4; i++)
            bees.Add(Off(Obj("bee" + i, i < 2 ? -2 : 2, i % 2 == 0 ? 3 : -3, SR, typeof(Animator), AU, BC, typeof(FlyScript), typeof(Smoke))));
    }

    [Fact]
    public void Level2BeeStingsEndInLevelComplete()
    {
        Play("doctor2", Doctor2);
        Assert.True(Get<AudioSource>(bg).enabled);
        foreach (GO bee in bees)
            Tap(bee);
        Assert.True(!Get<AudioSource>(bg).enabled && plucker.activeSelf);
        Step();

        foreach (GO insect in insects)
        {
            // The plucker is held near each insect and the face should show hurt at once; 1.2 s
            // later the insect is taken to the tray.
            Hold(plucker, At(insect, 0.2f, -0.5f)); Step();
            Assert.Equal(Face.HURT, Mood(face));
            RunSeconds(1.2f);
            PointerMove(At(tray, 0.2f, -0.5f)); Step(); PointerUp();
            RunSeconds(0.5f);
        }
        Assert.Equal(Face.HAPPY, Mood(face));
        RunSeconds(0.7f);
        // After the last insect the tray and plucker are expected destroyed and the towel shown.
        Assert.True(tray == null && plucker == null && towel.activeSelf);

        // 34 passes over the dust, returning to (-2.5, 0.5) each time.
        PointerDown(At(towel)); Rub(At(dust), V(-2.5f, 0.5f), 34); PointerUp(); RunSeconds(0.6f);
        Assert.True(dust == null && towel == null && cream.activeSelf);

        // One step first; then the cream is pressed and moved over all seven wounds in one hold.
        Step(); PointerDown(At(cream));
        foreach (GO wound in wounds)
            PointerMove(At(wound));
        Step(); PointerUp(); RunSeconds(1.6f);
        Assert.True(cream == null && Get<SpoonScript>(spoon).enabled);

        // The spoon is held 1 to the right of the kid's centre for 110 steps.
        Hold(spoon, At(kid, 1)); Step(110); PointerUp();
        Assert.Equal(Face.HAPPY, Mood(face));
        Assert.True(done.activeSelf);
        RunSeconds(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve2"));
        // The spoon and the last wound are expected destroyed 1.1 s later, with SavedLeve2 set.
        Assert.True(spoon == null && wounds[6] == null);
        Assert.Empty(Errors);
    }

    void Doctor3()
    {
        GO prop = Begin();
        Story<StoryScript3>();
        sLip = Off(Obj("lips closed", 0, 2));
        // The kid has two boxes: the first solid and off, the second a trigger.
        TempratureCheck tc = Get<TempratureCheck>(kid = Obj("DoctorKids_character_kid boy 1", 0, 2, BC, BC, typeof(TempratureCheck)));
        tc.sLip = sLip; tc.mouthOpen = prop;
        Box(kid, 0, false, false);
        Box(kid, 1, true);
        // The test expects the thermometer to end with this sprite's name.
        Spr("thermometer 2_in mouth", 9, 9);
        Obj("DoctorKids_level 3_red forehead", 0, 3.8f);
        heat = Bar("heat bar");
        StethoScopeScript st = Get<StethoScopeScript>(stetho = Obj("Check Up_tool_stethoscope", 1.37f, -7.27f, SR, AU, AU, BC, typeof(StethoScopeScript)));
        // The box is 10 tall and centred at y -7.27, so it spans -12.27 to -2.27, and the press at
        // (1.37, -3) lands on the tube.
        Get<BoxCollider2D>(stetho).size = V(1, 10);
        st.enabled = false; st.hButton = Off(Obj("home", 3, 4)); st.back = prop; st.front = Bar("stetho bar"); st.ring = Spr("ring", 0, 1);
        st.thermoMeter = thermo = Off(Obj("Check Up_tool_thermometer", 2.24f, -2.18f, SR, AU, BC, BC, typeof(thermometerScript), typeof(ThermoMoveCol)));
        thermo.tag = "Tmeter";
        Get<thermometerScript>(thermo).mOpen = Get<ThermoMoveCol>(thermo).hBack = prop;
        Get<ThermoMoveCol>(thermo).hFront = heat;
        // The ice pack is tagged Ice and starts at x 8 with its script disabled.
        IcePack ip = Get<IcePack>(ice = Tag(Obj("ice_pack", 8, -2.18f, SR, AU, BC, typeof(IcePack)), "Ice"));
        ip.enabled = false; ip.arrow = prop; ip.duration = 1;
        SpoonL3Script sp = Get<SpoonL3Script>(Spoon(1.87f, -1.5f, SR, AU, AU, BC, typeof(SpoonL3Script)));
        // The rateus prefab is tagged Rate; the test later expects exactly one object with that
        // tag.
        sp.mouthOpen = prop; sp.part = part = Off(Obj("stars", 0, 0)); sp.rateusDialogue = Tag(Prefab("rateus"), "Rate"); sp.FaceExpressionObject = face;
        IceInManage im = Get<IceInManage>(iceIn = Obj("ice_pack 1", 0, 3.8f, SR, AU, AU, BC, typeof(IceInManage)));
        Box(iceIn, 0, true, false);
        im.spoon = holder; im.hBack = im.arrow = prop; im.hFront = heat; im.FaceExpressionObject = face;
    }

    [Fact]
    public void Level3FeverCareSavesSlotFour()
    {
        Play("doctor3", Doctor3);

        // The tall stethoscope is held by its tube; its chest piece goes on the kid.
        PointerDown(V(1.37f, -3f)); PointerMove(V(0.2f, 1.7f)); Step(205); PointerUp(); RunSeconds(0.7f);
        Assert.True(thermo.activeSelf && stetho == null);

        Hold(thermo, At(kid, 0.6f, -0.4f)); Step();
        Assert.Equal("thermometer 2_in mouth", Get<SpriteRenderer>(thermo).sprite.name);
        Assert.True(sLip.activeSelf);
        PointerUp(); RunSeconds(5.5f);
        // After 5.5 s the thermometer is expected gone and the heat bar at 0.84 or more.
        Assert.True(thermo == null && heat.fillAmount >= 0.84f);

        Hold(ice, At(iceIn)); Step();
        // GameObject.Find sees only active objects, so null here covers both removed and hidden
        // objects.
        Assert.Null(GO.Find("ice_pack") ?? GO.Find("DoctorKids_level 3_red forehead"));
        PointerUp(); RunSeconds(4.7f);
        // The ice step is expected to save slot four, make the face happy and bring back the spoon
        // holder.
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve4"));
        Assert.Equal(Face.HAPPY, Mood(face));
        Assert.True(iceIn == null && holder.activeSelf);

        Hold(spoon, At(kid, 1)); Step(105); PointerUp();
        Assert.Equal(1, PlayerPrefs.GetInt("unl3"));
        Assert.True(part.activeSelf);
        RunSeconds(1.2f);
        Assert.Single(GO.FindGameObjectsWithTag("Rate"));
        // The holder's CCMoveTo, set up in Spoon, takes it to y -9.
        Assert.Equal(-9f, holder.transform.position.y, 2);
        Assert.Empty(Errors);
    }

    void Doctor4()
    {
        // Slot and piece lists are parallel: piece i carries pieceTypes[i] and belongs in
        // slotNames[i].
        string[] slotNames = { "BoneMini1O", "BoneMiniO", "BoneMiniGame5O", "BoneMini2O", "BoneMiniGame4O", "BoneMini3O" };
        Type[] pieceTypes = { typeof(Boon1Script), typeof(BoonScript2), typeof(BoonScrip3), typeof(BoonScript4), typeof(BoonScript5), typeof(BoonScript6) };
        GO prop = Begin();
        // home starts hidden; the story is expected to show it.
        home = Off(Obj("home", 3, 4.5f));
        // The X-ray light box lies over the leg; built before the kid, it is touched first.
        Tag(Obj("level 4_BG", 2.5f, 0, BC), "BG");
        Obj("DoctorKids_character_kid boy 1", 2.5f, 0, BC, BC);
        // The dirt's bar is the towel bar, shared with the towel.
        Box(dust = Obj("leg dirt", -1.5f, 0.5f, SR, BC, typeof(DustFade)), 0, true);
        Story<StoryL4>().towel = towel = Off(Obj("towel", -2.43f, 2.6f, SR, AU, AU, BC, typeof(Towel4Move)));
        cotton = Tag(Off(Obj("cotton", -2.17f, 2.57f, SR, AU, AU, BC, typeof(CottonManager4))), "Cotton");
        Towel4Move tw = Get<Towel4Move>(towel);
        tw.cotton = cotton; tw.hBack = prop; tw.front = Get<DustFade>(dust).front = Bar("towel bar"); tw.hButton = home; tw.taskCompleteSound = Get<AudioSource>(Obj("task done", 0, 0, AU));
        Image clean = Bar("cotton bar");
        // Three wounds at y -2 and x -1.5, 0 and 1.5, all filling the cotton bar.
        for (int i = 0; i < 3; i++)
        {
            wounds.Add(Obj("wound" + i, -1.5f + 1.5f * i, -2, SR, BC, typeof(WoundClean4)));
            Box(wounds[i], 0, true);
            Get<WoundClean4>(wounds[i]).hFront = clean;
        }
        // The tray starts hidden at (-5.25, -2.14); the test expects it at (-2.98, -2.14) after
        // the cotton step.
        tray = Off(Obj("TrayPlast", -5.25f, -2.14f, AU, typeof(TrayL4)));
        CottonManager4 cm = Get<CottonManager4>(cotton);
        cm.hBack = Off(Obj("cotton back", 3, 4)); cm.hFront = clean; cm.arrows = new(); cm.duration = 1; cm.FaceExpressionObject = face; cm.trayObject = tray;
        // The bone scene starts at x -8.66; the X-ray step is expected to bring it to the origin.
        bones = Obj("bone scene", -8.66f, 0);
        In(Obj("BoneMiniGame 1_Outline", -8.66f, 0), bones);
        for (int i = 0; i < 6; i++)
        {
            // Slots form three columns and two rows from (-11.06, 1.5) in steps of 1.2; pieces sit
            // in one row at y -3.5.
            slots.Add(In(Obj(slotNames[i], -11.06f + 1.2f * (i % 3), 1.5f - 1.2f * (i / 3), SR, AU, BC), bones));
            Box(slots[i], 0, true);
            pieces.Add(In(Obj("piece" + i, -11.06f + 1.2f * i, -3.5f, SR, BC, pieceTypes[i]), bones));
            // The piece script is the only MonoBehaviour on the piece, so index 0 finds it for the
            // boonScene field.
            pieceTypes[i].GetField("boonScene").SetValue(pieces[i].GetComponents<MonoBehaviour>()[0], bones);
        }
        // The X-ray tool is a child of the tray, so it moves with it.
        xray = In(Obj("xray_tool", -5.25f, -2.14f, SR, AU, AU, BC, BC, typeof(xray1), typeof(XrayToolScritp)), tray);
        Get<xray1>(xray).ring = Spr("ring", -2, 2); Get<xray1>(xray).hButton = home;
        XrayToolScritp xt = Get<XrayToolScritp>(xray);
        xt.enabled = false; xt.hButton = home; xt.sceneOut = bones;
        game = Off(Obj("mini game", 0, 0));
        Get<PlastManage4>(In(Obj("holder", 0.89f, -0.02f, typeof(PlastManage4)), game)).hBack = prop;
        PlasterMove pl = Get<PlasterMove>(plaster = Tag(Off(Obj("plaster", -2.41f, 2.38f, SR, AU, BC, typeof(PlasterMove))), "Plast"));
        pl.plast = plaster; pl.ring = Spr("plaster ring", 0.5f, 1.5f); pl.PlasterMiniGame = game; pl.tray = tray;
        place = Obj("plaster place", 0.5f, 1.5f, BC, typeof(PlasterActiveScript));
        Spr("level 4_bone plaster", 0.5f, 1.5f);
        SmanageScript sm = Get<SmanageScript>(Obj("Smanage", 0, 0, typeof(SmanageScript)));
        // Smanage starts disabled, and its scene list holds only the bone scene.
        sm.enabled = false; sm.plaster = plaster; sm.sceneOut = bones; sm.scene = new() { bones }; sm.homeButton = home;
    }

    [Fact]
    public void Level4FractureCareSavesSlotFive()
    {
        Play("doctor4", Doctor4);
        Assert.True(home.activeSelf);

        // 34 passes over the leg dirt, returning to (-1.5, 1.7) each time.
        PointerDown(At(towel)); Rub(At(dust), V(-1.5f, 1.7f), 34); PointerUp();
        Assert.True(Get<AudioSource>(GO.Find("task done")).isPlaying);
        RunSeconds(0.6f);
        Assert.True(towel == null && cotton.activeSelf);

        Step(); PointerDown(At(cotton));
        // Fifteen passes over each wound in one hold, going 1.2 above it between entries.
        foreach (GO wound in wounds)
            Rub(At(wound), At(wound, 0, 1.2f), 15);
        PointerUp();
        Assert.Equal(Face.HAPPY, Mood(face));
        RunSeconds(0.7f);
        Assert.Equal(V(-2.98f, -2.14f), At(tray));

        // The X-ray tool is taken to (2.5, 0), where the light box and kid sit.
        Hold(xray, V(2.5f, 0)); Step(); PointerUp(); RunSeconds(1f);
        Assert.Equal(Vector3.zero, At(bones));

        // Each piece goes to its own slot; all six slots are then expected at sorting order 7.
        for (int i = 0; i < 6; i++)
            Drag(pieces[i], At(slots[i]), 2);
        Assert.All(slots, s => Assert.Equal(7, Get<Renderer>(s).sortingOrder));
        RunSeconds(2.2f);
        // 2.2 s later the bone scene and X-ray tool are expected destroyed, and home and plaster
        // shown.
        Assert.True(bones == null && xray == null && home.activeSelf && plaster.activeSelf);

        Step(); Hold(plaster, At(place, 0.5f, -0.5f)); Step(); PointerUp();
        Assert.True(game.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve5"));
        Assert.Equal(4, Get<Renderer>(GO.Find("level 4_bone plaster")).sortingOrder);
        RunSeconds(1.1f);
        Assert.False(Get<AudioSource>(tray).enabled);
        Assert.Empty(Errors);
    }

    void Doctor5()
    {
        Begin();
        kid = Tag(Obj("kid", 0, 2, BC), "Kid");
        GO mOpen = Off(Obj("mouth open", 0, 2)), sLips = Spr("lips", 0, 2), rate = Tag(Prefab("rateus"), "Rate");
        // The spoon has two boxes; Story5Move's tool is the spoon's holder.
        SpoonL5 s5 = Get<SpoonL5>(Spoon(1.76f, -1.8f, SR, AU, AU, BC, BC, typeof(SpoonL5)));
        Story<Story5Move>().tool = holder;
        // The fruit tray starts hidden at (-5.13, -2.6).
        s5.tray = tray = Off(Obj("fruit tray", -5.13f, -2.6f, typeof(FruitTraScript))); s5.mOpen = mOpen;
        (eyes = Spr("eyes closed", 0, 2.5f)).AddComponent<EyeBlink>();
        eat = Off(Obj("mouth eat", 0, 2));
        part = Off(Obj("stars", 0, 0));
        foreach (string n in new[] { "banana", "apple", "strawberry" })
        {
            // Three fruits at x -5.93, -5.13 and -4.33, children of the tray so they move with it.
            GO fruit = In(Obj(n, -5.93f + 0.8f * fruits.Count, -2.3f, SR, typeof(Animator), BC, typeof(FruitMove)), tray);
            Box(fruit, 0, true);
            FruitMove fm = Get<FruitMove>(fruit);
            fm.part = part; fm.mouthEat = eat; fm.mOpen = mOpen; fm.sLips = sLips; fm.rateusDialogue = rate; fm.FaceExpressionObject = face; fm.EyecloseObj = eyes;
            fruits.Add(fruit);
        }
    }

    [Fact]
    public void Level5MedicineAndFruitUnlockFiveLevels()
    {
        Play("doctor5", Doctor5);

        Hold(spoon, At(kid, 1)); Step(105); PointerUp(); RunSeconds(0.8f);
        // After the spoon, the tray is expected at (-2.54, -2.6) and the spoon destroyed.
        Assert.Equal(V(-2.54f, -2.6f), At(tray));
        Assert.True(spoon == null);

        // Each fruit is fed and the hand goes back to the tray; eating takes 2.35 s.
        foreach (GO fruit in fruits)
        {
            // The fruit is aimed 0.7 below the kid's centre, then brought back to where it was
            // pressed before release.
            Vector3 rest = At(fruit, 0, -0.7f);
            Hold(fruit, At(kid, 0, -0.7f)); Step();
            PointerMove(rest); PointerUp();
            RunSeconds(0.4f);
            // 0.4 s after feeding, the eating mouth should show, the eyes' renderer be on and
            // EyeBlink be removed.
            Assert.True(eat.activeSelf && Get<SpriteRenderer>(eyes).enabled && Get<EyeBlink>(eyes) == null);
            RunSeconds(2.1f);
        }
        RunSeconds(0.2f);
        // After all three fruits, NewFiveLevels is expected to be 6 and minigamedialogue 1.
        Assert.Equal(6, PlayerPrefs.GetInt("NewFiveLevels"));
        Assert.Equal(1, PlayerPrefs.GetInt("minigamedialogue"));
        Assert.Equal(Face.HAPPY, Mood(face));
        Assert.True(part.activeSelf);
        Assert.Single(GO.FindGameObjectsWithTag("Rate"));
        Assert.Empty(Errors);
    }
}
