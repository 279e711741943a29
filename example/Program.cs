using System;
using UnityEngine;

// The host's part of a run: the scenes are not written, so this registers the objects the first
// scenes hold, loads the splash and lets the game go on by itself, printing each scene it loads;
// then it plays the player's tap on Play.
public static class Program
{
    public static void Main()
    {
        UnityHost.Reset();
        UnityHost.SceneLoaded += name => Console.WriteLine("scene loaded: " + name);

        UnityHost.RegisterScene("splash", () =>
        {
            UnityHost.MainCamera();
            new GameObject("splash").AddComponent<SplashScenene>();
        });
        GameObject play = null;
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
            play = new GameObject("play-button");
            play.transform.position = new Vector3(0f, -1f, 0f);
            play.AddComponent<BoxCollider2D>();
            play.AddComponent<AudioSource>();
            play.AddComponent<MainMenu>();
        });
        UnityHost.RegisterScene("selectionscene", () =>
        {
            UnityHost.MainCamera();
        });

        UnityHost.LoadFirstScene("splash");
        UnityHost.RunSeconds(1f);

        // The player taps Play on the main menu; the game fades to the patient selection.
        Console.WriteLine("tap: play-button");
        UnityHost.Tap(play);
        UnityHost.RunSeconds(1.5f);
    }
}
