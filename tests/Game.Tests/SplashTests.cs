/*
 * Checks that the splash scene sets the camera to a 2:3 aspect on its first frame and has moved on
 * to "Main" two frames later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : GameTest
{
    [Fact]
    public void SplashSetsTwoToThreeAndGoesToMain()
    {
        Camera camera = null;
        UnityHost.RegisterScene("splash", () =>
        {
            camera = UnityHost.MainCamera();
            Make("splash", Vector3.zero, typeof(SplashScenene));
        });
        UnityHost.LoadFirstScene("splash");

        UnityHost.Step();
        Assert.Equal(2f / 3f, camera.aspect, 4);
        UnityHost.Step(2);

        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // The legacy level name reports the same scene.
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
