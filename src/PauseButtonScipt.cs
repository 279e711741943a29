/*
 * Pauses play: shows the dialog and its backdrop, then sets timeScale to 0 to freeze scaled time.
 */
using UnityEngine;

public class PauseButtonScipt : MonoBehaviour
{

    public GameObject dialouge;
    public GameObject bg;

    public void GamePause()
    {
        dialouge.SetActive(true);
        bg.SetActive(true);
        Time.timeScale = 0;
    }
}
