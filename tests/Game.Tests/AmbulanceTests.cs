/*
 * These tests play through a few doctor and ambulance mini levels. Each scene is built in code
 * with small helpers (Go, Box, Bar, Off) that set what the Inspector would, then loaded. Pointer
 * input is played with Tap, Drag and Hold, and frames are stepped while the tests check positions,
 * sprites, fill bars, PlayerPrefs keys and the active scene. The static using of UnityHost lets
 * Step, Tap and RegisterScene be called bare. Sprites are shared static placeholders, so asserts
 * compare the exact instances the scripts were handed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

// J34 thorns, wound, plaster; J35 ambulance repair; J36 rays screens; J37 home to the map.
public class AmbulanceTests : GameTest
{
    /// <summary>
    /// Wheel centres: the front wheel at (−1.7, −1.69) and the back wheel at (1.7, −1.69).
    /// </summary>
    const float X = 1.7f, Y = -1.69f;

    static readonly Sprite TyreNew = S("new tyre"), Open = S("open"), Closed = S("closed");
    /// <summary>
    /// Each nut point lies 0.4 left of its wheel: (−2.1, −1.69) and (1.3, −1.69).
    /// </summary>
    static readonly Vector3[] Nuts = { V(-X - 0.4f, Y), V(X - 0.4f, Y) };

    static Sprite S(string name) { return UnityHost.Sprite(name); }
    static GameObject F(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Asserts use this both for destroyed objects and for objects switched off with Off.
    /// </summary>
    static bool Live(string name) { return F(name) != null; }
    static Sprite Look(string name) { return F(name).GetComponent<SpriteRenderer>().sprite; }
    static string Scene() { return SceneManager.GetActiveScene().name; }
    static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
    static GameObject Go(string name, params Type[] parts) { return Make(name, Vector3.zero, parts); }
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// Both Off overloads return their argument, so an object can be built, switched off and
    /// assigned in one expression.
    /// </summary>
    static T Off<T>(T c) where T : Behaviour { c.enabled = false; return c; }

    static Image Bar(string name)
    {
        Image bar = Go(name, typeof(Image)).GetComponent<Image>();
        // Bars start empty. The Image stub clamps fillAmount to 0..1, so a full bar reads exactly
        // 1.
        bar.fillAmount = 0f;
        return bar;
    }

    // A sprite, its square box collider and parts; animators off, bodies kinematic.
    static GameObject Box(string name, float x, float y, float size, bool trigger, params Type[] parts)
    {
        // Every box gets a SpriteRenderer first, then its collider, then the listed parts in
        // order.
        GameObject go = Make(name, V(x, y), typeof(SpriteRenderer));
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        foreach (Type t in parts)
            go.AddComponent(t);
        // Loops over GetComponents because a part list may carry any number of animators or
        // bodies. Switching them off keeps animation and physics from moving the objects the
        // asserts place.
        foreach (Animator a in go.GetComponents<Animator>())
            a.enabled = false;
        foreach (Rigidbody2D b in go.GetComponents<Rigidbody2D>())
            b.isKinematic = true;
        return go;
    }

    static T Box<T>(string name, float x, float y, float size, bool trigger, params Type[] parts) where T : Component
    {
        // T is added after the other parts, so it is the last component on the object.
        return Box(name, x, y, size, trigger, parts).AddComponent<T>();
    }

    static void NoHit(params Component[] cs)
    {
        foreach (Component c in cs)
            c.GetComponent<Collider2D>().enabled = false;
    }

    // Presses on the object and moves the pointer to each point in turn, holding it there.
    static void Hold(GameObject go, int frames, params Vector3[] points)
    {
        // Each leg is one press frame shared, then 4 move frames, then the hold frames. For
        // example, Hold(go, 3, a, b) runs 1 + 2 × (4 + 3) + 1 = 16 frames.
        Vector3 at = go.transform.position;
        PointerDown(at);
        foreach (Vector3 p in points)
        {
            for (int i = 1; i <= 4; i++)
                PointerMove(Vector3.Lerp(at, p, i / 4f));
            Step(frames);
            at = p;
        }
        PointerUp();
    }

    // The ambulance repair: each tool's script waits, off, for the one before to hand on.
    static void Ambulance()
    {
        RegisterScene("Mg", AmbulanceScene);
        LoadFirstScene("Mg");
        Step();
    }

    static void AmbulanceScene()
    {
        MainCamera();
        Image bar = Bar("towel_bar"), fuel = Bar("fuel_bar");
        // Both start off and are shared by several tools, which switch them on as the repair goes.
        GameObject soundM = Off(Go("soundM")), hBack = Off(Go("hBack"));
        // One list is handed to the openers and the welder, so all of them see the same arrow.
        List<GameObject> arrows = new List<GameObject> { Off(Go("arrow")) };
        Type[] sound = { typeof(AudioSource) }, nut = { typeof(AudioSource), typeof(Animator), typeof(Rigidbody2D) };
        Go("dialogue_bg");
        TowelMove tm = Box<TowelMove>("towel", 0, 0, 1, true, sound);
        // The water particle is parented to the towel, so it moves with it.
        Go("waterparticle", typeof(SpriteRenderer)).transform.parent = tm.transform;
        tm.soundM = soundM; tm.hBack = hBack; tm.front = bar; tm.hButton = Off(Go("home"));
        tm.taskcompleteSound = Go("taskcomplete", sound).GetComponent<AudioSource>();
        tm.starparticle = Prefab("starparticle");
        // The story card holds the switched-off towel as twl, so the towel only appears once the
        // card is tapped.
        Box<StoryMGScript>("story", 0, -0.1f, 2, false).twl = Off(tm.gameObject);
        Box<DustFade>("Ambulance_dirt", 0, 2, 1, false).front = bar;

        Make("tyre puncture_ambulance", V(-X, Y));
        Make("tyre puncture_ambulance 1", V(X, Y));
        // The two flat tyres start inactive, with the scripts that later roll them out.
        GameObject low = Off(Make("tyre puncture_ambulance 2", V(-1.7f, -2.17f), typeof(Animator), typeof(FtyerOut)));
        GameObject low1 = Off(Make("tyre puncture_ambulance 3", V(1.66f, -1.98f), typeof(Animator), typeof(BtyerOut), typeof(tyre1)));
        Go("SoundObject", sound);
        Box<NuttScript>("nut", -X, Y, 0.4f, false, nut).tyerLow = low;
        Box<NutScript1>("nut 1", X, Y, 0.4f, false, nut).tyerLow1 = low1;
        // The new nuts sit on the wheel centres but start off, until the tyre change shows them.
        GameObject m0 = Off(Box("new nut", -X, Y, 0.4f, false, nut)), m1 = Off(Box("new nut 1", X, Y, 0.4f, false, nut));
        m0.AddComponent<NutTightScript>();
        m1.AddComponent<NutTightScript>();
        NewNutScript w0 = Box<NewNutScript>("tyreForChange1", -X, Y, 1, false, sound);
        NewNutScript1 w1 = Box<NewNutScript1>("tyreForChange2", X, Y, 1, false, sound);
        // Both tyre targets are tagged Tyer1, the tag the new tyre is dropped onto.
        w0.nut = m0; w1.nut1 = m1; w0.gameObject.tag = w1.gameObject.tag = "Tyer1";

        NuttOpnerScript o = Off(Box<NuttOpnerScript>("nut_opener", -2.3f, 2.8f, 0.5f, true, sound));
        o.tyre1 = low; o.tyre2 = low1; o.soundM = soundM; o.arrows = arrows;
        // The new tyre waits below the screen at y −7. Its TyreFinalOut is switched off so it does
        // not leave early.
        TyereIn ti = Box<TyereIn>("new tyre_ambulance", 1.98f, -7, 1, true, typeof(TyreFinalOut));
        ti.tyre1 = low; ti.tyre2 = low1; ti.opener = o.gameObject;
        ti.GetComponent<SpriteRenderer>().sprite = TyreNew;
        Off(ti.GetComponent<TyreFinalOut>());
        NutOpner1Script o1 = Off(Box<NutOpner1Script>("nut_opener 1", -6, 2.8f, 0.5f, true, sound));
        o1.nut1 = m0; o1.nut2 = m1; o1.soundM = soundM; o1.arrows = arrows; o1.gameObject.tag = "opner";

        PetrolHandle ph = Off(Box<PetrolHandle>("petrol_tool", 0.5f, -5.93f, 1, true, sound));
        ph.open2 = Open; ph.holeClose = Closed; ph.front = fuel; ph.soundM = soundM; ph.hBAck = hBack;
        PetrolHole hole = Box<PetrolHole>("petrol_place_closed", 2, -0.5f, 1, false, sound);
        hole.hFront = fuel;
        GameObject bg = Box("background", 0, 4.5f, 1, false);
        bg.tag = "BG";
        // These sit over the nuts, the hole or the scene, so they lose their colliders and presses
        // reach the tools instead.
        NoHit(w0, w1, hole, bg.transform);

        GameObject[] s = new GameObject[3];
        for (int i = 0; i < 3; i++)
            NoHit((s[i] = Box("scractch_" + (i + 1), -1.5f + 1.5f * i, 0.8f, 0.6f, false, typeof(ScratchScript))).transform);
        GameObject dialog = Off(Go("levelcomplete"));
        TyreRotateScriptMini rays = Go("rays", typeof(TyreRotateScriptMini)).GetComponent<TyreRotateScriptMini>();
        // The rays are a child of the switched-off levelcomplete dialog, so they only run once it
        // is shown.
        rays.transform.parent = dialog.transform;
        rays.transBg = Off(Go("transBg"));
        rays.LNumber = Off(Go("LNumber"));
        WeldingScritp w = Off(Box<WeldingScritp>("welder_tool", -6, 2.8f, 0.5f, true, typeof(AudioSource), typeof(AudioSource), typeof(Animator)));
        w.scratch1 = s[0]; w.scratch2 = s[1]; w.scratch3 = s[2]; w.levelcompletedialogobj = dialog;
        w.part = Off(Go("part")); w.sound = Go("bgsound"); w.wTool = S("welder");
        w.tyre = low; w.tyre1 = low1; w.soundM = soundM; w.arrows = arrows;
    }

    static bool On<T>(string name) where T : Behaviour { return F(name).GetComponent<T>().enabled; }
    static bool Hit(string name) { return F(name).GetComponent<Collider2D>().enabled; }

    // The welder's tip sits 1.5 right of and 0.5 above the pointer.
    static void Weld(params int[] scratches) { Hold(F("welder_tool"), 175, scratches.Select(i => V(-3f + 1.5f * i, 0.3f)).ToArray()); }

    [Fact]
    public void AmbulanceRepairRunsFromTheStoryCardToTheLevelCompleteDialogAndTheMap()
    {
        Ambulance();
        Tap(F("story"));
        Assert.False(Live("dialogue_bg") || Live("story"));

        // The towel rubs the dirt till its bar is full; let go, it hands on to the opener.
        PointerDown(Vector3.zero);
        // 34 round trips of 2 frames each give 68 frames of rubbing between the dirt at y 2 and y
        // 0.5.
        for (int i = 0; i < 34; i++)
        {
            PointerMove(V(0, 2));
            PointerMove(V(0, 0.5f));
        }
        PointerUp();
        RunSeconds(1.1f);
        Assert.False(Live("Ambulance_dirt") || Live("towel") || !Live("home"));

        // The opener on both nuts and back over them: each counts once, they drop, the flat tyres
        // roll out, the new tyre comes in.
        NuttScript.tyreCount = 0;
        // Four legs, passing over both nuts twice, take 1 + 4 × 7 + 1 = 30 frames.
        Hold(F("nut_opener"), 3, Nuts.Concat(Nuts).ToArray());
        Assert.Equal(1, NuttScript.tyreCount);
        // 2.1 s is 126 frames. The punctured tyres are gone by then, and 3 s later the flat tyre
        // has rolled to x 4.5 while the new one has risen to y −3.75.
        RunSeconds(2.1f);
        Assert.False(Live("tyre puncture_ambulance") || Live("tyre puncture_ambulance 1"));
        RunSeconds(3f);
        Assert.Equal(V(4.5f, -1.69f), F("tyre puncture_ambulance 2").transform.position);
        Assert.Equal(V(1.98f, -3.75f), F("new tyre_ambulance").transform.position);

        // The new tyre onto each wheel: a copy waits for the second, the last copy leaves.
        Drag(F("new tyre_ambulance"), V(-X, Y), 8);
        Assert.Equal(TyreNew, Look("tyreForChange1"));
        RunSeconds(0.5f);
        Drag(F("new tyre_ambulance(Clone)"), V(X, Y), 8);
        RunSeconds(1f);
        Assert.True(Live("new nut") && Live("new nut 1"));
        // The second drop makes another clone, which is expected to move off to the left, past x
        // −5.
        Assert.True(F("new tyre_ambulance(Clone)(Clone)").transform.position.x < -5f);

        // The second opener tightens the new nuts and hands on to the nozzle.
        Hold(F("nut_opener 1"), 3, Nuts);
        RunSeconds(2.3f);
        // 2.3 s after the second opener passes, both new nuts have their colliders off, so they
        // take no more presses.
        Assert.False(Hit("new nut") || Hit("new nut 1"));

        // The nozzle sent home by the background, then held in the hole till the fuel bar is full.
        Vector3 home = F("petrol_tool").transform.position;
        PointerDown(home);
        // The hole opens on the very frame the nozzle is pressed.
        Assert.Equal(Open, Look("petrol_place_closed"));
        PointerMove(V(1f, 6.5f));
        // After 70 frames held over that point, the nozzle is expected back at its start while the
        // pointer is still down.
        Step(70);
        Assert.Equal(home, F("petrol_tool").transform.position);
        PointerUp();
        // Held 260 frames at the hole, the fuel bar must reach 1 and the hole must show the closed
        // sprite.
        Hold(F("petrol_tool"), 260, V(3f, 1.5f));
        Assert.True(F("fuel_bar").GetComponent<Image>().fillAmount >= 1f);
        Assert.Equal(Closed, Look("petrol_place_closed"));
        RunSeconds(0.6f);
        // After 36 more frames the hole and background take no presses, and the welder is on.
        Assert.False(Hit("petrol_place_closed") || Hit("background"));
        Assert.True(On<WeldingScritp>("welder_tool"));

        // Let go with a scratch left, the welder goes back; all three gone: level complete, map.
        RunSeconds(0.5f);
        Weld(0, 1);
        RunSeconds(0.5f);
        // Released with a scratch left, the welder is expected back at (−1.77, 2.8), with no save
        // and no dialog.
        Assert.Equal(V(-1.77f, 2.8f), F("welder_tool").transform.position);
        Assert.False(PlayerPrefs.GetInt("SavedLeve15") == 1 || Live("levelcomplete"));
        Weld(2);
        // Welding the last scratch saves SavedLeve15 and shows levelcomplete on the release frame.
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve15"));
        Assert.True(Live("levelcomplete"));
        RunSeconds(0.6f);
        Assert.False(Live("scractch_1") || Live("petrol_tool") || Live("nut_opener 1") || Live("tyre puncture_ambulance 2"));
        Assert.True(Live("part") && Live("LNumber") && Live("transBg") && PlayerPrefs.GetInt("unlMini") == 1);
        // Still in Mg after 3 s more, and Map is loaded within the next 0.6 s.
        RunSeconds(3f);
        Assert.Equal("Mg", Scene());
        RunSeconds(0.6f);
        Assert.Equal("Map", Scene());
        Assert.Empty(Errors);
    }

    static readonly Sprite PluckerIn = S("plucker in"), PluckerOut = S("plucker out");
    static readonly Sprite[] Faces = { S("sad"), S("hurt"), S("happy") };

    // The thorn level: four thorns, their tray, a wound with cotton, the plaster holder.
    static void ThornScene()
    {
        MainCamera();
        GameObject kid = Go("kid", typeof(SpriteRenderer), typeof(AudioSource), typeof(CharacterExpressions));
        // The faces are sad, hurt and happy, in that order. The asserts index this list.
        kid.GetComponent<CharacterExpressions>().ExpressionSprtList = new List<Sprite>(Faces);
        Go("ThornSound", typeof(AudioSource));
        Image thornBar = Bar("thorn_bar");
        Box("plucker", -2, 3.5f, 0.4f, true).GetComponent<SpriteRenderer>().sprite = PluckerIn;
        TrayL2 tray = Box<TrayL2>("tray", -5.1f, -2.15f, 1, false);
        // The tray holds a TrayThorn child at its own position.
        tray.trayInsect = Make("TrayThorn", tray.transform.position, typeof(SpriteRenderer));
        tray.trayInsect.transform.parent = tray.transform;
        tray.pluckerIn = PluckerIn; tray.kanta = Go("kanta");
        for (int i = 0; i < 4; i++)
        {
            // The four thorns sit at x −1.5, −0.5, 0.5 and 1.5 on y 2.
            ThornPluck t = Box<ThornPluck>("thorn" + i, -1.5f + i, 2, 0.4f, false);
            t.plukerFront = thornBar; t.pluckerIn = PluckerIn; t.pluckerOut = PluckerOut; t.plucker = F("plucker");
            t.Faceexpressionobj = kid; t.myTray = tray.gameObject;
        }
        WoundClean wc = Box<WoundClean>("wound", 1, -2, 1, false);
        wc.hFront = Bar("wound_bar"); wc.part = Off(Go("sparkle"));
        // The cotton is a trigger tagged Cotton, resting at (2.5, −4).
        Box("cotton", 2.5f, -4, 0.5f, true).tag = "Cotton";
        PlastMange pm = Box<PlastMange>("plaster holder", 0.94f, -0.03f, 1, false);
        pm.tray = Go("TrayPlast", typeof(AudioSource)); pm.hBack = Off(Go("plaster_hBack"));
        pm.items = new List<GameObject> { Off(Go("hint")) };
    }

    [Fact]
    public void ThornsArePluckedIntoTheTrayTheWoundIsWipedAndThePlasterHintsBlink()
    {
        RegisterScene("thorns", ThornScene);
        LoadFirstScene("thorns");
        Step();
        GameObject plucker = F("plucker"), tray = F("tray"), cotton = F("cotton");
        Image bar = F("thorn_bar").GetComponent<Image>();
        // Places the plucker straight onto the object and runs 2 frames, with no pointer input.
        Action<GameObject> touch = go => { plucker.transform.position = go.transform.position; Step(2); };

        for (int i = 0; i < 4; i++)
        {
            touch(F("thorn" + i));
            // Each thorn adds 0.25, so the bar reads 0.25, 0.5, 0.75 and then 1.
            Assert.Equal(0.25f * (i + 1), bar.fillAmount, 4);
            Assert.Equal(Faces[1], Look("kid"));
            Assert.Equal(PluckerOut, Look("plucker"));
            if (i < 3)
            {
                // An open plucker pulls no thorn; emptied in the tray, it sends the tray out.
                touch(F("thorn" + (i + 1)));
                Assert.Equal(0.25f * (i + 1), bar.fillAmount, 4);
            }
            RunSeconds(1.2f);
            // 1.2 s after a pluck the tray has slid from x −5.1 to −2.66. It slides back within
            // 1.2 s of the plucker touching it.
            Assert.Equal(V(-2.66f, -2.15f), tray.transform.position);
            touch(tray);
            Assert.Equal(PluckerIn, Look("plucker"));
            RunSeconds(1.2f);
            Assert.Equal(V(-5.1f, -2.15f), tray.transform.position);
        }
        // After the last thorn the ThornSound is playing and the kid shows the sad face.
        Assert.True(F("ThornSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Faces[0], Look("kid"));

        // Each cotton touch fades the wound a little; the fifteenth clears it.
        for (int i = 0; i < 29; i++)
        {
            Assert.False(Live("sparkle"));
            cotton.transform.position = i % 2 == 0 ? V(1, -2) : V(2.5f, -4);
            Step();
        }
        Assert.True(Live("sparkle"));
        // Fifteen touches at 0.0225 each give 0.3375.
        Assert.Equal(15 * 0.0225f, F("wound_bar").GetComponent<Image>().fillAmount, 4);

        // The plaster holder follows the finger, its hints blink; it snaps back on release.
        Assert.False(F("TrayPlast").GetComponent<AudioSource>().enabled);
        GameObject holder = F("plaster holder");
        PointerDown(holder.transform.position);
        Assert.True(Live("hint"));
        PointerMove(V(0, -3));
        int blinks = 0;
        // 120 frames is 2 s of play. Allowing 6 or 7 visibility changes covers where the blink
        // period falls against the window.
        for (int i = 0; i < 120; i++)
        {
            bool was = Live("hint");
            Step();
            blinks += was != Live("hint") ? 1 : 0;
        }
        Assert.InRange(blinks, 6, 7);
        Assert.Equal(V(0, -3), holder.transform.position);
        Assert.True(Live("plaster_hBack"));
        PointerUp();
        // Released, the holder is back at its start within the release frame.
        Assert.Equal(V(0.94f, -0.03f), holder.transform.position);
        RunSeconds(1.1f);
        Assert.False(Live("hint") || Live("plaster_hBack"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void RaysScreensSaveTheirKeysAndTheTimedOnesFadeToMap()
    {
        Sprite[] numbers = { S("1"), S("2"), S("3") };
        // The seven screen types are looked up by name in the game assembly. Their order sets
        // which rays object each one goes on.
        Type[] screens = "TyreRotateScript TyreRotateScript1 TyreRotateScript2 TyreRotateScript3 RotateRays2 RotateRaysAnimation TyreRotateScript4".Split(' ').Select(n => typeof(TowelMove).Assembly.GetType(n)).ToArray();
        Action<int, int> build = (from, to) =>
        {
            for (int i = from; i < to; i++)
            {
                Component c = Go("rays" + i).AddComponent(screens[i]);
                foreach (string field in new[] { "LNumber", "transBg", "number" })
                    c.GetType().GetField(field)?.SetValue(c, Off(Go(field + i, typeof(SpriteRenderer))));
            }
        };
        RegisterScene("rays", () =>
        {
            build(0, 6);
            // Index 5 is RotateRaysAnimation. It gets three number sprites and level number 2, and
            // is expected to show the third sprite.
            RotateRaysAnimation ra = F("rays5").GetComponent<RotateRaysAnimation>();
            ra.numberSprtList = new List<Sprite>(numbers);
            ra.levelnumber = 2;
            ra.number.SetActive(true);
        });
        // The rays4 scene holds only index 6, TyreRotateScript4.
        RegisterScene("rays4", () => build(6, 7));
        LoadFirstScene("rays");
        RunSeconds(1f);
        foreach (string key in new[] { "unl", "unl1", "unl2", "unl3", "miniGameDestroy2", "Level4Unlock" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.True(Live("LNumber0") && Live("LNumber3") && Live("transBg1") && Live("transBg3"));
        Assert.Equal(numbers[2], Look("number5"));
        for (int i = 0; i < 6; i++)
            Assert.InRange(F("rays" + i).transform.eulerAngles.z, 259f, 261f);
        // Still rays at 2.9 s from the load, and Map by 3.2 s.
        RunSeconds(1.9f);
        Assert.Equal("rays", Scene());
        RunSeconds(0.3f);
        Assert.Equal("Map", Scene());

        RunSeconds(1f);
        LoadFirstScene("rays4");
        // TyreRotateScript4 keeps rays4 for 3.9 s; Map follows within 0.3 s.
        RunSeconds(3.9f);
        Assert.Equal(1, PlayerPrefs.GetInt("unl4"));
        Assert.True(Live("LNumber6") && Live("transBg6"));
        Assert.Equal("rays4", Scene());
        RunSeconds(0.3f);
        Assert.Equal("Map", Scene());
        Assert.Empty(Errors);
    }

    [Fact]
    public void HomeButtonsOfTheDoctorLevelsFadeToMap()
    {
        // Each entry gives the script type, the call the scene would wire to the button, and
        // whether the click disables the Button and starts the sound.
        var homes = new (Type type, Action<GameObject> click, bool disables, bool sounds)[]
        {
            (typeof(BoonToMap), b => b.GetComponent<BoonToMap>().Bhome(), true, true),
            (typeof(BackHome5), b => b.GetComponent<BackHome5>().Back5(), true, true),
            (typeof(Level3toMap), b => b.GetComponent<Level3toMap>().Home(), true, false),
            (typeof(MgtoHome), b => b.GetComponent<MgtoHome>().MgHome(), false, true),
        };
        foreach (var home in homes)
        {
            // The same doctor name is registered again on each pass, so loading it builds the
            // current entry's button.
            RegisterScene("doctor", () =>
            {
                // The Home button is built inactive and handed to HbuttonActive as hButton. It is
                // looked up after one frame.
                GameObject button = Off(Go("Home", typeof(Button), typeof(AudioSource), home.type));
                Go("hbutton", typeof(HbuttonActive)).GetComponent<HbuttonActive>().hButton = button;
            });
            LoadFirstScene("doctor");
            Step();
            GameObject b = F("Home");
            ClickButton(b, () => home.click(b));
            Assert.Equal(home.disables, !b.GetComponent<Button>().enabled);
            Assert.Equal(home.sounds, b.GetComponent<AudioSource>().isPlaying);
            // Every button keeps doctor for 36 frames and loads Map by 48.
            RunSeconds(0.6f);
            Assert.Equal("doctor", Scene());
            RunSeconds(0.2f);
            Assert.Equal("Map", Scene());
            RunSeconds(0.6f);
        }
        Assert.Empty(Errors);
    }
}
