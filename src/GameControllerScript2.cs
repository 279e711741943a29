/*
 * Runs a countdown and spawns balls every 3 seconds while time remains. BasketMoveScript adds to
 * or subtracts from the public timeLeft when items are caught. Once timeLeft reaches 0, Update
 * starts Wait, which disables the Pause and Resume buttons, then shows gameOver and, a second
 * later, resetButton.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GameControllerScript2 : MonoBehaviour {
    private float maxWidth;
    public Camera cam;
    public GameObject ball;
    public float timeLeft;
    public Text timerText;
    public GameObject gameOver;
    public GameObject resetButton;
    void Start()
    {
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        var targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        maxWidth = targetWidth.x; 
        StartCoroutine (Spawn());
        UpdateText();

    }
    void Update()
    {
            if (timeLeft <= 0)
            {
                StartCoroutine(Wait());
            }


    }
    void FixedUpdate()
    {
        // A catch that costs time can push timeLeft negative. Here it is set to 0 before the next
        // subtraction, so the displayed value rounds to 0.
        if (timeLeft < 0)
        {
            timeLeft = 0;
        }
        timeLeft -= Time.deltaTime;
        UpdateText();
    }


    IEnumerator Spawn () {
        // If timeLeft starts at 0 or below, no ball spawns at all.
        while (timeLeft > 0) {

            Vector3 spawnPosition = new Vector3 (Random.Range (-maxWidth, maxWidth), ball.transform.position.y, 0.0f);
            Quaternion spawnRotation = Quaternion.identity;
            Instantiate (ball, spawnPosition, spawnRotation);
            yield return new WaitForSeconds (3);

        }
    }
    void UpdateText()
    {
        timerText.text = "TimeLeft\n" + Mathf.RoundToInt(timeLeft);
    }
    IEnumerator Wait()
    {
        GameObject.Find("Pause").GetComponent<Button>().enabled = false;
        GameObject.Find("Resume").GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds (1);
        gameOver.SetActive (true);
        yield return new WaitForSeconds (1);
        resetButton.SetActive (true);
    }
  
}
