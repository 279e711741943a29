/*
 * Start works out the spawn range and shows the initial time. The countdown and spawning stay idle
 * until StartGame runs: it hides the splash screen, starts Spawn and enables the HatController on
 * the HatSprite object. From then on, FixedUpdate drains timeLeft while Spawn drops balls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Runs the level-1 round: the countdown, the ball spawn loop, and the game-over and restart
/// reveal.
/// </summary>
public class GameControllerScript : MonoBehaviour {
    private float maxWidth;
    public Camera cam;
    public GameObject ball;
    public float timeLeft;
    public Text timerText;
    public GameObject gameoverText;
    public GameObject restartButton;
    public GameObject splashScreen;
    public GameObject startButton;

    // Use this for initialization
    void Start () {
        if (cam == null)
            cam = Camera.main;

        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        var targetWidth = cam.ScreenToWorldPoint (upperCorner);
        maxWidth = targetWidth.x;

        var ballWidth = ball.GetComponent<Renderer>().bounds.extents.x;
        // extents.x is half the ball's width, so halving it again trims a quarter of the width.
        // For example, a right edge at 5 and extents of 0.4 give 4.8.
        maxWidth = targetWidth.x - (ballWidth/2);

        UpdateText ();
	}
    void FixedUpdate()
    {
        // The countdown waits behind the splash screen until StartGame hides it.
        if (splashScreen.activeSelf)
            return;
        if(timeLeft< 0)
        {
            timeLeft = 0;
        }
        // The clamp runs before the subtraction, so timeLeft can settle slightly below zero, but
        // RoundToInt still shows 0.
        timeLeft -= Time.deltaTime;
        UpdateText();
    }


public void StartGame()
    {
        splashScreen.SetActive(false);
        startButton.SetActive(false);
        StartCoroutine(Spawn());
        GameObject.Find("HatSprite").GetComponent<HatController>().enabled=true;
    }

    IEnumerator Spawn () {
        yield return new WaitForSeconds(2);

        // timeLeft is checked only between spawns, so the last ball can appear up to 2 seconds
        // after the timer reaches zero.
        while (timeLeft > 0) {
		
            Vector3 spawnPosition = new Vector3 (Random.Range (-maxWidth, maxWidth), ball.transform.position.y, 0.0f); 
            Quaternion spawnRotation = Quaternion.identity;
            Instantiate (ball, spawnPosition, spawnRotation);
            yield return new WaitForSeconds (Random.Range (1f,2f));
        }
        yield return new WaitForSeconds (2);
        gameoverText.SetActive(true);
        yield return new WaitForSeconds(2);
        restartButton.SetActive(true);
    }
    void UpdateText()
    {
        timerText.text = "TimeLeft\n" + Mathf.RoundToInt(timeLeft);
    }
}
