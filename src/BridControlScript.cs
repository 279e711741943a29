/*
 * Runs a timed flying round. While it runs, each frame raises the score by 20 per second, counts
 * the timer down, and pushes the body upward while the mouse is held, except inside an "Upper"
 * trigger. Heart triggers add three seconds, and Cloud or BackGround triggers end the round. Each
 * 150 points adds one to the saved "stars" count. A once-per-second invoke plays a tick in the
 * last ten seconds and then shows either the score dialogue directly or a time-over animation
 * first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class BridControlScript : MonoBehaviour {
	private bool jump = true;
	private int num = 1;
	
    
	public GameObject Fdlog;
	public GameObject button,fButton,bg;
	public GameObject finaltext;
	public GameObject targettext;
	public Text finalScoreText;
	public Text targetScoreText;
    public GameObject dilogue,success,failed;
    int scorecheck=150;
    public float timeleft = 0;
    public Text timerText;
    public float scoreGet = 0.0f;
	public Text count;
	 public GameObject score;
	 bool isgameRunning=true;
	private Vector2 jumpForce;
	public Sprite deadBird;
	public Transform explosion;
	bool onGround = false;
	bool insideUpper = false;

	AudioSource[] sounds;
	AudioSource heartSound;
	AudioSource collideSound;
	public GameObject starsearned;
	public AudioSource timeticksound;
	int totalstars;
	public AudioSource timeoverSound;
	public GameObject timeoverdialogue,timeoverclock;

    void Start()
	{
		totalstars = PlayerPrefs.GetInt("stars", 5);
        GetComponent<Rigidbody2D>().gravityScale = 4f;
        // The order of the components matters: the first AudioSource is the heart sound and the
        // second is the collision sound.
        sounds = GetComponents<AudioSource> ();
		heartSound = sounds [0];
		collideSound = sounds [1];

        InvokeRepeating("playtickSound",1f,1f);
    }
    void playtickSound() {
        // This parses the displayed timer text, which Update sets to a rounded integer.
        if (int.Parse(timerText.text) <= 10 && isgameRunning)
        {
            timeticksound.Play();
        }
        // Example: a Cloud hit with the text at "25" goes straight to GameOver, while a timer that
        // reaches "0" plays the clock dialogue first.
        if (int.Parse(timerText.text) == 0 || !isgameRunning)
        {
            CancelInvoke();
            if (int.Parse(timerText.text) > 0)
            {
                GameOver();
            }
            else {
                showClockDilogue();
            }
        }
    }
	void Update()
	{
        if (!isgameRunning) {
            return;
        }
        if (jump) {
            scoreGet += Time.deltaTime * 20;
            count.text = string.Empty + Mathf.RoundToInt(scoreGet);
        }
		timeleft -= Time.deltaTime;
        timerText.text = string.Empty + Mathf.RoundToInt(timeleft);
        GiveStars();
        if (timeleft <= 0f)
        {
            // Disabling this script stops Update, so the timer stays clamped at zero.
            isgameRunning = false;
            GetComponent<Animator>().enabled = false;
			GetComponent<BridControlScript>().enabled=false;
            timeleft = 0f;
        }
		// insideUpper is true inside the "Upper" trigger, and taps add no force there.
		if (insideUpper == true) {
			jumpForce = new Vector2(0, 0);
		} else if (Input.GetMouseButton(0)) {
			jumpForce = new Vector2(0, 150);
			// Velocity is cleared before the push, so it doesn't add onto the current fall or
			// climb speed. This repeats every frame the button is held.
			GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			GetComponent<Rigidbody2D>().AddForce(jumpForce);
		} else if (insideUpper == false) {
			jumpForce = new Vector2(0, 150);
		}
    }

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Cloud") 
		{
            isgameRunning = false;
			collideSound.Play ();
			jump = false;
			if(explosion)
						{
							GameObject clone=Instantiate(explosion,other.transform.position,other.transform.rotation).gameObject;
							Destroy(clone,2f);
						}
						GetComponent<Animator>().enabled=false;
						gameObject.GetComponent<SpriteRenderer>().sprite=deadBird;
			GetComponent<BridControlScript>().enabled=false;
		}
		if (other.tag == "Heart") {
			heartSound.Play ();
            // Destroy takes effect at the end of the frame, so the heart's transform can still be
            // read for the score popup.
            timeleft +=  3;
            Destroy (other.gameObject);
            Instantiate(score,other.transform.position,other.transform.rotation);
        }
		if (other.tag == "BackGround") 
		{
			// Hitting BackGround freezes the scene: heart spawning is removed, the body becomes
			// kinematic and the grass stops scrolling.
			Destroy (GameObject.Find ("HeartControl").GetComponent<RandomHeart>());
			gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject.Find ("Grass").GetComponent<ScrollScrit> ().enabled = false;
			GetComponent<Animator>().enabled=false;
			jump = false;
			onGround = true;
            isgameRunning = false;
        }
		else if (other.tag == "Upper") 
		{
			insideUpper = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Upper") 
		{
			insideUpper = false;
		}

	}


    void GameOver() {
        // GetInt returns 0 when the "removeads" key is missing, so the interstitial is shown
        // unless the key is set to 1.
        if (PlayerPrefs.GetInt("removeads") != 1) {
            GameObject.Find("AdmobInterstialLoader").SendMessage("ShowInterstitial");
        }

        bg.SetActive(true);
		Fdlog.SetActive(true);
        finalScoreText.text = string.Empty + Mathf.RoundToInt(scoreGet);
		finaltext.SetActive(true);
    }
	public void CloseStarsDilogue() {
		starsearned.transform.localScale = Vector2.zero;
    }
    void showClockDilogue() {
        bg.SetActive(true);
       timeoverdialogue.transform.DOScale(Vector3.one, 0.5f).OnComplete(()=>PlayGameoverSound());
      
    }
    void PlayGameoverSound() {
        timeoverSound.Play();
        Sequence clockSwing = DOTween.Sequence();
        clockSwing.Append(timeoverclock.transform.DORotate(new Vector3(0, 0, 8), 0.06f, RotateMode.Fast));
        // The swing goes to +8 degrees, then back to -8 six times at 0.06s each, about 0.42s in
        // all, before the rotation is reset.
        clockSwing.Append(timeoverclock.transform.DORotate(new Vector3(0, 0, -8), 0.06f, RotateMode.Fast).SetLoops(6, LoopType.Restart));
        clockSwing.OnComplete(() => ClockStartRotatation());
        // This runs alongside the swing: after 1s the dialogue shrinks over 0.5s, then the final
        // score panel opens.
        Sequence dialogClose =DOTween.Sequence();
        dialogClose.AppendInterval(1f);
        dialogClose.Append(timeoverdialogue.transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>GameOver()));
    }
    void ClockStartRotatation() {
        timeoverclock.transform.rotation = Quaternion.identity;
    }
    void GiveStars() {
        bool starEarned = false;
        // Example: scorecheck starts at 150, so crossing 150 raises saved stars from 5 (the
        // default) to 6 and moves the threshold to 300. At most one star is added per frame.
        if (scoreGet >= scorecheck) {
            starEarned = true;
            scorecheck += 150;
        }
        if (starEarned)
        {
            starEarned = false;
            Debug.Log("updating stars");
            int starsEarned = PlayerPrefs.GetInt("stars", 5);
            starsEarned++;
            PlayerPrefs.SetInt("stars", starsEarned);
            PlayerPrefs.Save();
        }
    }
}
