/*
 * Sets timeScale back to 1, undoing any pause, then loads the MiniGamesD scene.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    GameObject obj2;
    public void GameEnd()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MiniGamesD");

    }

}
