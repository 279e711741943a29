/*
 * gamePause freezes scaled time and shows the bG backdrop.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
    public GameObject bG;

    void start()
    {
    }
    public void gamePause()
    {
        Time.timeScale = 0;
        bG.SetActive(true);
    }
}
