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
}
