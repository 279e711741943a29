using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    static float SignedZ(Transform t)
    {
        float z = t.eulerAngles.z;
        return z > 180f ? z - 360f : z;
    }

    // The dentist main menu, "Main".
    static void DentistMenu(params string[] buttons)
    {
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
            for (int i = 0; i < buttons.Length; i++)
                Make(buttons[i], new Vector3(0, 3 - 1.5f * i, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(MainMenu));
        });
        UnityHost.LoadFirstScene("Main");
        UnityHost.Step();
    }

    [Fact]
    public void DentistMenuPlayFadesToSelectionAndMiniGamesLoads()
    {
        DentistMenu("play-button", "mini-games-button");

        UnityHost.Tap(GameObject.Find("play-button"));
        Assert.True(AdmobIntersitialLoader.BannerShown);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("selectionscene", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.6f);
        Assert.Null(GameObject.Find("AutoFade"));

        DentistMenu("play-button", "mini-games-button");
        UnityHost.Tap(GameObject.Find("mini-games-button"));
        Assert.Equal("MiniGamesD", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "MM_MiniGames_Btn" }, Firebase.Analytics.FirebaseAnalytics.Events);
    }

    [Fact]
    public void SoundButtonsMuteAndUnmuteAndSwap()
    {
        GameObject soundOn = null, soundOff = null;
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
            soundOn = Make("sound on", new Vector3(-2, 4, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(VolumeOff));
            soundOff = Make("sound off", new Vector3(-2, 4, 0), typeof(BoxCollider2D), typeof(AudioSource), typeof(VolumeOn));
            soundOn.GetComponent<VolumeOff>().volumeOff = soundOff;
            soundOff.GetComponent<VolumeOn>().volumeOn = soundOn;
            soundOff.SetActive(false);
        });
        UnityHost.LoadFirstScene("Main");
        UnityHost.Step();

        UnityHost.Tap(soundOn);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(soundOn.activeSelf);
        Assert.True(soundOff.activeSelf);

        UnityHost.Tap(soundOff);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(soundOn.activeSelf);
        Assert.False(soundOff.activeSelf);
        Assert.True(soundOff.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "MM_VolumeOn_Btn", "MM_VolumeOff_Btn" }, Firebase.Analytics.FirebaseAnalytics.Events);
    }

    [Fact]
    public void PhoneIconWigglesAndComesBackStraight()
    {
        GameObject phone = null;
        UnityHost.RegisterScene("mainmenu", () =>
        {
            UnityHost.MainCamera();
            phone = Make("phone_btn", new Vector3(2, 3, 0), typeof(RotatePhone));
        });
        UnityHost.LoadFirstScene("mainmenu");

        List<float> angles = new List<float>();
        for (int i = 0; i < 60 * 8; i++)
        {
            UnityHost.Step();
            angles.Add(SignedZ(phone.transform));
        }

        // The first wiggle comes 4 to 7 seconds in, tilts both ways and ends straight within a second.
        int start = angles.FindIndex(a => Math.Abs(a) > 0.001f);
        Assert.InRange(start, 60 * 4 - 2, 60 * 7);
        List<float> wiggle = angles.Skip(start).Take(60).ToList();
        Assert.InRange(wiggle.Max(), 2.5f, 3.01f);
        Assert.InRange(wiggle.Min(), -3.01f, -2.5f);
        Assert.Equal(0f, wiggle.Last(), 2);
    }
}
