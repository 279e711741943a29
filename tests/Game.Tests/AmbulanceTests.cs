using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J34-J37: thorns, wound and plaster; the ambulance repair; the level-complete rays screens; home.
public class AmbulanceTests : GameTest
{
    static readonly Sprite TyreNew = UnityHost.Sprite("new tyre"), Open = UnityHost.Sprite("hole open"), Closed = UnityHost.Sprite("hole closed");

    static GameObject F(string name) { return GameObject.Find(name); }

    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    static Image Bar(string name)
    {
        Image bar = Make(name, Vector3.zero, typeof(Image)).GetComponent<Image>();
        bar.fillAmount = 0f;
        return bar;
    }

    // A sprite with a square box collider, then its scripts.
    static GameObject Box(string name, float x, float y, float size, bool trigger, params Type[] scripts)
    {
        GameObject go = Make(name, new Vector3(x, y, 0), typeof(SpriteRenderer), typeof(BoxCollider2D));
        go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
        go.GetComponent<BoxCollider2D>().isTrigger = trigger;
        foreach (Type t in scripts)
            go.AddComponent(t);
        return go;
    }

    // Presses on the object, moves the pointer to each point in four steps and holds it there.
    static void Hold(GameObject go, int frames, params Vector3[] points)
    {
        Vector3 at = go.transform.position;
        UnityHost.PointerDown(at);
        foreach (Vector3 p in points)
        {
            for (int i = 1; i <= 4; i++)
                UnityHost.PointerMove(Vector3.Lerp(at, p, i / 4f));
            UnityHost.Step(frames);
            at = p;
        }
        UnityHost.PointerUp();
    }

    static bool Live(string name) { return F(name) != null; }

    // The ambulance repair as its scene holds it: each tool's script waits, off, for the one before.
    static void Ambulance()
    {
        UnityHost.RegisterScene("Mg", () =>
        {
            UnityHost.MainCamera();
            Image bar = Bar("towel_bar"), fuel = Bar("fuel_bar");
            GameObject soundM = Off(Make("soundM", Vector3.zero, typeof(AudioSource))), hBack = Off(Make("hBack", Vector3.zero));
            List<GameObject> arrows = new List<GameObject> { Off(Make("arrow", Vector3.zero)) };
            Make("dialogue_bg", Vector3.zero);
            GameObject towel = Box("towel", 0, 0, 1, true, typeof(AudioSource), typeof(TowelMove));
            Make("waterparticle", Vector3.zero, typeof(SpriteRenderer)).transform.parent = towel.transform;
            TowelMove tm = towel.GetComponent<TowelMove>();
            tm.soundM = soundM; tm.hBack = hBack; tm.front = bar; tm.hButton = Off(Make("home", Vector3.zero));
            tm.taskcompleteSound = Make("taskcomplete", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
            tm.starparticle = UnityHost.Prefab("starparticle");
            Box("story", 0, -0.1f, 2, false, typeof(StoryMGScript)).GetComponent<StoryMGScript>().twl = Off(towel);
            Box("Ambulance_dirt", 0, 2, 1, false, typeof(DustFade)).GetComponent<DustFade>().front = bar;

            Make("tyre puncture_ambulance", new Vector3(-1.7f, -1.69f, 0), typeof(SpriteRenderer));
            Make("tyre puncture_ambulance 1", new Vector3(1.7f, -1.69f, 0), typeof(SpriteRenderer));
            GameObject low = Off(Make("tyre puncture_ambulance 2", new Vector3(-1.7f, -2.17f, 0), typeof(SpriteRenderer), typeof(Animator), typeof(FtyerOut)));
            GameObject low1 = Off(Make("tyre puncture_ambulance 3", new Vector3(1.66f, -1.98f, 0), typeof(SpriteRenderer), typeof(Animator), typeof(BtyerOut), typeof(tyre1)));
            Make("SoundObject", Vector3.zero, typeof(AudioSource));
            Type[] nut = { typeof(AudioSource), typeof(Animator), typeof(Rigidbody2D) };
            GameObject n0 = Box("nut", -1.7f, -1.69f, 0.4f, false, nut), n1 = Box("nut 1", 1.7f, -1.69f, 0.4f, false, nut);
            n0.AddComponent<NuttScript>().tyerLow = low;
            n1.AddComponent<NutScript1>().tyerLow1 = low1;
            GameObject t0 = Box("tyreForChange1", -1.7f, -1.69f, 1, false, typeof(AudioSource), typeof(NewNutScript));
            GameObject t1 = Box("tyreForChange2", 1.7f, -1.69f, 1, false, typeof(AudioSource), typeof(NewNutScript1));
            GameObject m0 = Off(Box("new nut", -1.7f, -1.69f, 0.4f, false, nut)), m1 = Off(Box("new nut 1", 1.7f, -1.69f, 0.4f, false, nut));
            t0.GetComponent<NewNutScript>().nut = m0;
            t1.GetComponent<NewNutScript1>().nut1 = m1;
            foreach (GameObject go in new[] { n0, n1, m0, m1 })
            {
                go.GetComponent<Rigidbody2D>().isKinematic = true;
                go.GetComponent<Animator>().enabled = false;
            }
            foreach (GameObject go in new[] { m0, m1 })
                go.AddComponent<NutTightScript>();
            foreach (GameObject go in new[] { t0, t1 })
            {
                go.tag = "Tyer1";
                go.GetComponent<Collider2D>().enabled = false;
            }

            GameObject opener = Box("nut_opener", -2.3f, 2.8f, 0.5f, true, typeof(AudioSource), typeof(NuttOpnerScript));
            NuttOpnerScript no = opener.GetComponent<NuttOpnerScript>();
            no.tyre1 = low; no.tyre2 = low1; no.soundM = soundM; no.arrows = arrows; no.duration = 1; no.enabled = false;
            GameObject tyre = Box("new tyre_ambulance", 1.98f, -7, 1, true, typeof(TyereIn), typeof(TyreFinalOut));
            tyre.GetComponent<SpriteRenderer>().sprite = TyreNew;
            tyre.GetComponent<TyreFinalOut>().enabled = false;
            TyereIn ti = tyre.GetComponent<TyereIn>();
            ti.tyre1 = low; ti.tyre2 = low1; ti.opener = opener;
            GameObject opener1 = Box("nut_opener 1", -6, 2.8f, 0.5f, true, typeof(AudioSource), typeof(NutOpner1Script));
            opener1.tag = "opner";
            NutOpner1Script no1 = opener1.GetComponent<NutOpner1Script>();
            no1.nut1 = m0; no1.nut2 = m1; no1.soundM = soundM; no1.arrows = arrows; no1.duration = 1; no1.enabled = false;

            PetrolHandle ph = Box("petrol_tool", 0.5f, -5.93f, 1, true, typeof(AudioSource), typeof(PetrolHandle)).GetComponent<PetrolHandle>();
            ph.open2 = Open; ph.holeClose = Closed; ph.front = fuel; ph.soundM = soundM; ph.hBAck = hBack; ph.enabled = false;
            GameObject hole = Box("petrol_place_closed", 2, -0.5f, 1, false, typeof(AudioSource), typeof(PetrolHole));
            hole.GetComponent<PetrolHole>().hFront = fuel;
            hole.GetComponent<SpriteRenderer>().sprite = Closed;
            GameObject bg = Box("background", 0, 4.5f, 1, false);
            bg.tag = "BG";
            foreach (GameObject go in new[] { hole, bg })
                go.GetComponent<Collider2D>().enabled = false;

            GameObject[] s = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                s[i] = Box("scractch_" + (i + 1), -1.5f + 1.5f * i, 0.8f, 0.6f, false, typeof(ScratchScript));
                s[i].GetComponent<Collider2D>().enabled = false;
            }
            GameObject dialog = Off(Make("levelcomplete", Vector3.zero));
            TyreRotateScriptMini rays = Make("rays", Vector3.zero, typeof(TyreRotateScriptMini)).GetComponent<TyreRotateScriptMini>();
            rays.transform.parent = dialog.transform;
            rays.transBg = Off(Make("transBg", Vector3.zero));
            rays.LNumber = Off(Make("LNumber", Vector3.zero));
            WeldingScritp w = Box("welder_tool", -6, 2.8f, 0.5f, true, typeof(AudioSource), typeof(AudioSource), typeof(Animator), typeof(WeldingScritp)).GetComponent<WeldingScritp>();
            w.scratch1 = s[0]; w.scratch2 = s[1]; w.scratch3 = s[2]; w.levelcompletedialogobj = dialog;
            w.part = Off(Make("part", Vector3.zero)); w.sound = Make("bgsound", Vector3.zero, typeof(AudioSource));
            w.tyre = low; w.tyre1 = low1; w.soundM = soundM; w.arrows = arrows; w.duration = 1;
            w.wTool = UnityHost.Sprite("welder"); w.enabled = false;
        });
        UnityHost.LoadFirstScene("Mg");
        UnityHost.Step();
    }

    static bool On<T>(string name) where T : Behaviour { return F(name).GetComponent<T>().enabled; }

    // Welds each scratch in turn (the tip sits 1.5 right and 0.5 above the pointer).
    static void Weld(params int[] scratches)
    {
        List<Vector3> points = new List<Vector3>();
        foreach (int i in scratches)
            points.Add(new Vector3(-3f + 1.5f * i, 0.3f, 0));
        Hold(F("welder_tool"), 175, points.ToArray());
    }

    [Fact]
    public void AmbulanceRepairRunsFromTheStoryCardToTheLevelCompleteDialogAndTheMap()
    {
        Ambulance();
        UnityHost.Tap(F("story"));
        Assert.False(Live("dialogue_bg") || Live("story"));
        Assert.True(F("home").activeSelf);

        // The towel rubs the dirt until its bar is full; let go, it leaves and hands on to the opener.
        UnityHost.PointerDown(Vector3.zero);
        for (int i = 0; i < 34; i++)
        {
            UnityHost.PointerMove(new Vector3(0, 2, 0));
            UnityHost.PointerMove(new Vector3(0, 0.5f, 0));
        }
        UnityHost.PointerUp();
        Assert.True(F("taskcomplete").GetComponent<AudioSource>().isPlaying);
        UnityHost.RunSeconds(1.1f);
        Assert.False(Live("Ambulance_dirt") || Live("towel"));
        Assert.True(On<NuttOpnerScript>("nut_opener"));

        // The opener on both nuts: they drop, the flat tyres come down and roll out, the new tyre comes in.
        Hold(F("nut_opener"), 3, new Vector3(-2.1f, -1.69f, 0), new Vector3(1.3f, -1.69f, 0));
        UnityHost.RunSeconds(2.1f);
        Assert.False(Live("tyre puncture_ambulance") || Live("tyre puncture_ambulance 1"));
        Assert.True(F("SoundObject").GetComponent<AudioSource>().isPlaying);
        Assert.True(F("nut").transform.position.y < -1.75f);
        UnityHost.RunSeconds(3f);
        Assert.Equal(new Vector3(4.5f, -1.69f, 0), F("tyre puncture_ambulance 2").transform.position);
        Assert.Equal(new Vector3(1.98f, -3.75f, 0), F("new tyre_ambulance").transform.position);

        // The new tyre onto each wheel: a copy waits for the second one, then the last copy leaves.
        UnityHost.Drag(F("new tyre_ambulance"), new Vector3(-1.7f, -1.69f, 0), 8);
        Assert.Equal(TyreNew, F("tyreForChange1").GetComponent<SpriteRenderer>().sprite);
        Assert.True(F("new nut").activeSelf);
        UnityHost.RunSeconds(0.5f);
        UnityHost.Drag(F("new tyre_ambulance(Clone)"), new Vector3(1.7f, -1.69f, 0), 8);
        Assert.Equal(TyreNew, F("tyreForChange2").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(3, F("tyreForChange2").GetComponent<Renderer>().sortingOrder);
        UnityHost.RunSeconds(1f);
        Assert.True(F("new nut 1").activeSelf);
        Assert.True(F("new tyre_ambulance(Clone)(Clone)").transform.position.x < -5f);
        Assert.True(On<NutOpner1Script>("nut_opener 1"));

        // The second opener tightens both new nuts, leaves and hands on to the petrol nozzle.
        Hold(F("nut_opener 1"), 3, new Vector3(-2.1f, -1.69f, 0), new Vector3(1.3f, -1.69f, 0));
        UnityHost.RunSeconds(2.3f);
        Assert.False(F("new nut").GetComponent<Collider2D>().enabled || F("new nut 1").GetComponent<Collider2D>().enabled);
        Assert.True(On<PetrolHandle>("petrol_tool"));

        // The nozzle held in the open hole fills the fuel bar; let go full, it leaves for the welder.
        Hold(F("petrol_tool"), 260, new Vector3(3f, 1.5f, 0));
        Assert.True(F("fuel_bar").GetComponent<Image>().fillAmount >= 1f);
        Assert.Equal(Closed, F("petrol_place_closed").GetComponent<SpriteRenderer>().sprite);
        UnityHost.RunSeconds(0.6f);
        Assert.False(F("petrol_place_closed").GetComponent<Collider2D>().enabled || F("background").GetComponent<Collider2D>().enabled);
        Assert.True(On<WeldingScritp>("welder_tool"));

        // The welder over the three scratches; let go: level complete, SavedLeve15, then the map.
        UnityHost.RunSeconds(0.5f);
        Weld(0, 1, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve15"));
        Assert.True(F("levelcomplete").activeSelf);
        UnityHost.RunSeconds(0.6f);
        Assert.False(Live("scractch_1") || Live("petrol_tool") || Live("nut_opener 1") || Live("tyre puncture_ambulance 2"));
        Assert.True(F("part").activeSelf && F("LNumber").activeSelf && F("transBg").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("unlMini"));
        UnityHost.RunSeconds(3f);
        Assert.Equal("Mg", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PetrolNozzleGoesHomeFromTheBackgroundAndWeldingWaitsForAllThreeScratches()
    {
        Ambulance();
        F("petrol_tool").GetComponent<PetrolHandle>().enabled = true;
        UnityHost.Step();
        Vector3 home = F("petrol_tool").transform.position;

        // Touching the background sends the held nozzle home; let go early, the bar stops short.
        UnityHost.PointerDown(home);
        Assert.Equal(Open, F("petrol_place_closed").GetComponent<SpriteRenderer>().sprite);
        UnityHost.PointerMove(new Vector3(1f, 6.5f, 0));
        UnityHost.Step(70);
        Assert.Equal(home, F("petrol_tool").transform.position);
        UnityHost.PointerUp();
        Hold(F("petrol_tool"), 100, new Vector3(3f, 1.5f, 0));
        UnityHost.RunSeconds(1.5f);
        Assert.InRange(F("fuel_bar").GetComponent<Image>().fillAmount, 0.3f, 0.5f);
        Assert.Equal(home, F("petrol_tool").transform.position);
        Assert.False(On<WeldingScritp>("welder_tool"));

        // Two scratches welded: let go, the welder goes back to rest; the third finishes the level.
        F("welder_tool").GetComponent<WeldingScritp>().enabled = true;
        UnityHost.RunSeconds(0.5f);
        Weld(0, 1);
        UnityHost.RunSeconds(0.5f);
        Assert.Equal(new Vector3(-1.77f, 2.8f, 0), F("welder_tool").transform.position);
        Assert.False(PlayerPrefs.GetInt("SavedLeve15") == 1 || Live("levelcomplete"));
        Weld(2);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLeve15"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ThornsArePluckedIntoTheTrayTheWoundIsWipedAndThePlasterHintsBlink()
    {
        Sprite pIn = UnityHost.Sprite("plucker in"), pOut = UnityHost.Sprite("plucker out");
        Sprite[] faces = { UnityHost.Sprite("sad"), UnityHost.Sprite("hurt"), UnityHost.Sprite("happy") };
        UnityHost.RegisterScene("thorns", () =>
        {
            UnityHost.MainCamera();
            GameObject kid = Make("kid", Vector3.zero, typeof(SpriteRenderer), typeof(AudioSource), typeof(CharacterExpressions));
            kid.GetComponent<CharacterExpressions>().ExpressionSprtList = new List<Sprite>(faces);
            Make("ThornSound", Vector3.zero, typeof(AudioSource));
            Image thornBar = Bar("thorn_bar");
            Box("plucker", -2, 3.5f, 0.4f, true).GetComponent<SpriteRenderer>().sprite = pIn;
            GameObject tray = Box("tray", -5.1f, -2.15f, 1, false, typeof(TrayL2));
            Make("TrayThorn", tray.transform.position, typeof(SpriteRenderer)).transform.parent = tray.transform;
            TrayL2 tl = tray.GetComponent<TrayL2>();
            tl.pluckerIn = pIn; tl.trayInsect = F("TrayThorn"); tl.kanta = Make("kanta", Vector3.zero);
            for (int i = 0; i < 4; i++)
            {
                ThornPluck t = Box("thorn" + i, -1.5f + i, 2, 0.4f, false, typeof(ThornPluck)).GetComponent<ThornPluck>();
                t.plukerFront = thornBar; t.pluckerIn = pIn; t.pluckerOut = pOut; t.plucker = F("plucker");
                t.Faceexpressionobj = kid; t.myTray = tray;
            }
            WoundClean wc = Box("wound", 1, -2, 1, false, typeof(WoundClean)).GetComponent<WoundClean>();
            wc.hFront = Bar("wound_bar"); wc.part = Off(Make("sparkle", Vector3.zero));
            Box("cotton", 2.5f, -4, 0.5f, true).tag = "Cotton";
            Make("TrayPlast", Vector3.zero, typeof(AudioSource));
            PlastMange pm = Box("plaster holder", 0.94f, -0.03f, 1, false, typeof(PlastMange)).GetComponent<PlastMange>();
            pm.tray = F("TrayPlast"); pm.hBack = Off(Make("plaster_hBack", Vector3.zero));
            pm.items = new List<GameObject> { Off(Make("hint", Vector3.zero)) };
        });
        UnityHost.LoadFirstScene("thorns");
        UnityHost.Step();
        GameObject plucker = F("plucker"), tray = F("tray"), cotton = F("cotton");
        Image bar = F("thorn_bar").GetComponent<Image>();
        Action<GameObject> touch = go => { plucker.transform.position = go.transform.position; UnityHost.Step(2); };

        for (int i = 0; i < 4; i++)
        {
            touch(F("thorn" + i));
            Assert.Equal(0.25f * (i + 1), bar.fillAmount, 4);
            Assert.Equal(faces[1], F("kid").GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(pOut, plucker.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(-3, F("thorn" + i).GetComponent<Renderer>().sortingOrder);
            if (i < 3)
            {
                // An open plucker pulls no thorn; it is emptied in the tray, which then slides out again.
                touch(F("thorn" + (i + 1)));
                Assert.Equal(0.25f * (i + 1), bar.fillAmount, 4);
            }
            UnityHost.RunSeconds(1.2f);
            Assert.Equal(new Vector3(-2.66f, -2.15f, 0), tray.transform.position);
            touch(tray);
            Assert.Equal(pIn, plucker.GetComponent<SpriteRenderer>().sprite);
            UnityHost.RunSeconds(1.2f);
            Assert.Equal(new Vector3(-5.1f, -2.15f, 0), tray.transform.position);
        }
        Assert.True(F("ThornSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(faces[0], F("kid").GetComponent<SpriteRenderer>().sprite);

        // Each cotton touch fades the wound a little; the fifteenth clears it.
        for (int i = 0; i < 15; i++)
        {
            Assert.False(Live("sparkle"));
            cotton.transform.position = F("wound").transform.position;
            UnityHost.Step();
            cotton.transform.position = new Vector3(2.5f, -4, 0);
            UnityHost.Step();
        }
        Assert.True(F("sparkle").activeSelf);
        Assert.Equal(15 * 0.0225f, F("wound_bar").GetComponent<Image>().fillAmount, 4);

        // The plaster holder follows the finger while its hints blink, and snaps back on release.
        Assert.False(F("TrayPlast").GetComponent<AudioSource>().enabled);
        GameObject holder = F("plaster holder");
        UnityHost.PointerDown(holder.transform.position);
        Assert.True(F("hint").activeSelf);
        UnityHost.PointerMove(new Vector3(0, -3, 0));
        int blinks = 0;
        for (int i = 0; i < 120; i++)
        {
            bool was = F("hint") != null;
            UnityHost.Step();
            blinks += was != (F("hint") != null) ? 1 : 0;
        }
        Assert.InRange(blinks, 6, 7);
        Assert.Equal(new Vector3(0, -3, 0), holder.transform.position);
        Assert.True(F("plaster_hBack").activeSelf);
        UnityHost.PointerUp();
        Assert.Equal(new Vector3(0.94f, -0.03f, 0), holder.transform.position);
        UnityHost.RunSeconds(1.1f);
        Assert.False(Live("hint") || Live("plaster_hBack"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void RaysScreensSaveTheirKeysAndTheTimedOnesFadeToMap()
    {
        Sprite[] numbers = { UnityHost.Sprite("1"), UnityHost.Sprite("2"), UnityHost.Sprite("3") };
        Type[] screens = { typeof(TyreRotateScript), typeof(TyreRotateScript1), typeof(TyreRotateScript2), typeof(TyreRotateScript3), typeof(RotateRays2), typeof(RotateRaysAnimation), typeof(TyreRotateScript4) };
        UnityHost.RegisterScene("rays", () =>
        {
            UnityHost.MainCamera();
            for (int i = 0; i < 6; i++)
            {
                Component c = Make("rays" + i, Vector3.zero).AddComponent(screens[i]);
                foreach (string field in new[] { "LNumber", "transBg", "number" })
                    c.GetType().GetField(field)?.SetValue(c, Off(Make(field + i, Vector3.zero, typeof(SpriteRenderer))));
            }
            RotateRaysAnimation ra = F("rays5").GetComponent<RotateRaysAnimation>();
            ra.numberSprtList = new List<Sprite>(numbers);
            ra.levelnumber = 2;
            ra.number.SetActive(true);
        });
        UnityHost.RegisterScene("rays4", () =>
        {
            TyreRotateScript4 r = Make("rays6", Vector3.zero, typeof(TyreRotateScript4)).GetComponent<TyreRotateScript4>();
            r.LNumber = Off(Make("LNumber6", Vector3.zero));
            r.transBg = Off(Make("transBg6", Vector3.zero));
        });
        UnityHost.LoadFirstScene("rays");
        UnityHost.RunSeconds(1f);
        foreach (string key in new[] { "unl", "unl1", "unl2", "unl3", "miniGameDestroy2", "Level4Unlock" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.True(F("LNumber0").activeSelf && F("LNumber3").activeSelf && F("transBg1").activeSelf && F("transBg3").activeSelf);
        Assert.Equal(numbers[2], F("number5").GetComponent<SpriteRenderer>().sprite);
        for (int i = 0; i < 6; i++)
            Assert.InRange(F("rays" + i).transform.eulerAngles.z, 259f, 261f);
        UnityHost.RunSeconds(1.9f);
        Assert.Equal("rays", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.3f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);

        UnityHost.RunSeconds(1f);
        UnityHost.LoadFirstScene("rays4");
        UnityHost.RunSeconds(3.9f);
        Assert.Equal(1, PlayerPrefs.GetInt("unl4"));
        Assert.True(F("LNumber6").activeSelf && F("transBg6").activeSelf);
        Assert.Equal("rays4", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.3f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HomeButtonsOfTheDoctorLevelsFadeToMap()
    {
        var homes = new (Type type, Action<GameObject> click, bool disables, bool sounds)[]
        {
            (typeof(BoonToMap), b => b.GetComponent<BoonToMap>().Bhome(), true, true),
            (typeof(BackHome5), b => b.GetComponent<BackHome5>().Back5(), true, true),
            (typeof(Level3toMap), b => b.GetComponent<Level3toMap>().Home(), true, false),
            (typeof(MgtoHome), b => b.GetComponent<MgtoHome>().MgHome(), false, true),
        };
        foreach (var home in homes)
        {
            UnityHost.RegisterScene("doctor", () =>
            {
                GameObject button = Off(Make("Home", Vector3.zero, typeof(Button), typeof(AudioSource), home.type));
                Make("hbutton", Vector3.zero, typeof(HbuttonActive)).GetComponent<HbuttonActive>().hButton = button;
            });
            UnityHost.LoadFirstScene("doctor");
            UnityHost.Step();
            GameObject b = F("Home");
            UnityHost.ClickButton(b, () => home.click(b));
            Assert.Equal(home.disables, !b.GetComponent<Button>().enabled);
            Assert.Equal(home.sounds, b.GetComponent<AudioSource>().isPlaying);
            UnityHost.RunSeconds(0.6f);
            Assert.Equal("doctor", SceneManager.GetActiveScene().name);
            UnityHost.RunSeconds(0.2f);
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            UnityHost.RunSeconds(0.6f);
        }
        Assert.Empty(UnityHost.Errors);
    }
}
