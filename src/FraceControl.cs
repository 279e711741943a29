/*
 * Picks the HUD variant when the scene starts, showing the score-less HUD and setting addCount to
 * 1 only when the mini-game map count is 4. Pressing Escape pauses the game and shows the dialogue
 * and its background.
 */
using UnityEngine;

public class FraceControl : MonoBehaviour {
    public static int addCount;
    public GameObject dialouge, bg, hudWithScore, hudWithoutScore;

    void Awake()
    {
      
    }

    // Use this for initialization
    void Start () {
        if (MiniGameDOScritp.mapCount == 4) //4
        {
            addCount = 1;
        }
        else
        {
            addCount = 0;
        }

        if (MiniGameDOScritp.mapCount == 4) //4
        {
            hudWithoutScore.SetActive(true);
            hudWithScore.SetActive(false);
        }
        else
        {
            hudWithoutScore.SetActive(false);
            hudWithScore.SetActive(true);
        }

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            dialouge.SetActive(true);
            bg.SetActive(true);
            // A timeScale of 0 stops time-scaled motion and WaitForSeconds waits. This script
            // never sets it back.
            Time.timeScale = 0;
        }
    }
}
