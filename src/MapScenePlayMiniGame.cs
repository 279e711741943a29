using UnityEngine;

/// <summary>
/// Button handlers. One loads the MiniGamesD scene, Buy only logs, and watch hides the parent
/// object that holds the buttons.
/// </summary>
public class MapScenePlayMiniGame : MonoBehaviour {

    public void GoToMiniGame()
    {
        Application.LoadLevel("MiniGamesD");
    }
    public void Buy()
    {
        print("buy");
    }
    public void watch()
    {
        print("wacth");
        transform.parent.gameObject.SetActive(false);
    }
}
