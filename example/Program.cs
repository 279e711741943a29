using System;
using UnityEngine;

// The host's part of a run: the scenes are not written, so this registers the objects the first
// scenes hold, loads the splash and lets the game go on by itself, printing each scene it loads.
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
        UnityHost.RegisterScene("Main", () =>
        {
            UnityHost.MainCamera();
        });

        UnityHost.LoadFirstScene("splash");
        UnityHost.RunSeconds(1f);
    }
}
