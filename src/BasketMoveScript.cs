/*
 * Moves a basket left and right under the mouse, kept on screen, and reacts to items it catches
 * according to their tag. Time and Poop items change timeLeft on GameControllerScript2, which sits
 * on the GameController object. Apple, Cherry and Gem items add to count. After the first scoring
 * catch, every Update writes count to scoreP and calls GiveStars, which turns each 400 points into
 * one star stored in PlayerPrefs. Escape freezes time and shows the quit panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class BasketMoveScript : MonoBehaviour {
    private float maxWidth;
    /// <summary>
    /// This is the next score that earns a star. GiveStars raises it by 400 each time it is
    /// reached, so stars come at 400, 800, 1200 and so on.
    /// </summary>
    int scorecheck = 400;
    bool isgameRuning = true;
    public GameObject quit;
    public GameObject bG;
    public GameObject PlusText;
    public GameObject minusText;
    public GameObject score;
    public GameObject score100;
    public GameObject dtext;
    public GameObject Brown;
    public GameObject Brown1;
    public GameObject Brown2;
    public GameObject red;
    public GameObject red1;
    public GameObject red2;
    public GameObject green;
    public GameObject green1;
    public GameObject green2;
    public int count = 0;
    public Text scoreP;
    /// <summary>
    /// The first scoring catch sets this and nothing clears it, so from then on Update refreshes
    /// the score text and checks for stars every frame.
    /// </summary>
    bool hasScored = false;
    bool drag = false;
    
    AudioSource[] sounds;
    AudioSource fruitSound;
    AudioSource timeSound;


    void OnMouseDown()
    {
        if (isgameRuning)
        {
            drag = true;
        }
    }
    void OnMouseUp()
    {

        if (isgameRuning)
        {
            drag = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        // The object needs at least two AudioSource components: the first plays for Time catches
        // and the second for the other catches. With fewer, this throws IndexOutOfRangeException.
        sounds = GetComponents<AudioSource>();
        timeSound = sounds[0];
        fruitSound = sounds[1];
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        var targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        maxWidth = targetWidth.x; 
       var basketWidth = GetComponent<Renderer>().bounds.extents.x;
        // extents.x is half the basket's width, so this keeps the whole sprite on screen. For
        // example, a right edge at x = 5 and a half-width of 0.6 give maxWidth 4.4.
        maxWidth = targetWidth.x -basketWidth;

    }
    void Update()
    {
        if(hasScored==true)
        {
           
            scoreP.text = count.ToString();
            GiveStars();
        }
        var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 newPos1 = new Vector3(mousePos.x, 0, 0);

        // This places the basket at the raw mouse x shifted left by maxWidth. While isgameRuning
        // is true, the clamped position set below replaces it in the same frame.
        gameObject.transform.position = new Vector3(newPos1.x-maxWidth,-2.8f, 0);
        //Clamping the hat to see
        //Clamp (float value, float min,float max)
        float Clampedpos = Mathf.Clamp(newPos1.x, -maxWidth, maxWidth);
        newPos1 = new Vector3(Clampedpos, newPos1.y, newPos1.z);
        if (isgameRuning)
        {
            
            // With maxWidth 4.4, a mouse at x = 6 puts the basket at 4.4 and a mouse at -6 puts it
            // at -4.4. The height stays fixed at -2.8.
            gameObject.transform.position = new Vector3(newPos1.x,-2.8f, 0);
        }



        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pause and Resume are disabled so they cannot undo the freeze. GameObject.Find
            // returns null for a missing or inactive object, and the next call then throws.
            Time.timeScale = 0.0F;
            bG.SetActive(true);
            GameObject.Find("Pause").GetComponent<Button>().enabled=false;
            GameObject.Find("Resume").GetComponent<Button>().enabled=false;
            quit.SetActive(true);
        }
    }
    void GiveStars()
    {
        bool starEarned = false;
        // Each call checks only one threshold, but Update calls this every frame, so several stars
        // owed at once are granted one per frame.
        if(count >= scorecheck)
        {
            starEarned = true;
            scorecheck += 400;
        }
        if(starEarned == true)
        {
            starEarned = false;
            Debug.Log("updating stars");
            // A missing key reads as 5, so the first star earned with no saved value stores 6.
            int stars = PlayerPrefs.GetInt("stars", 5);
            stars++;
          PlayerPrefs.SetInt("stars", stars);
            PlayerPrefs.Save();


        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Colliders without a Rigidbody2D are ignored. Each catch sets gravityScale to 5 so the
        // item drops away faster.
        if (!other.GetComponent<Rigidbody2D>())
            return;
        if (other.tag == "Time")
        {
            timeSound.Play();
            other.GetComponent<Rigidbody2D>().gravityScale = 5;
            // Adds 3 s to the timer on the object named "GameController", which must carry
            // GameControllerScript2, the round's countdown.
            GameObject.Find("GameController").GetComponent<GameControllerScript2>().timeLeft+=3;
            Instantiate(PlusText, gameObject.transform.position, Quaternion.identity);
        }
        if (other.tag == "Poop")
        {
            fruitSound.Play();
            Instantiate(Brown, other.transform.position, Quaternion.identity);
            Instantiate(Brown1, other.transform.position, Quaternion.identity);
            Instantiate(Brown2, other.transform.position, Quaternion.identity);
            other.GetComponent<Rigidbody2D>().gravityScale = 5;
            // A Poop catch costs 5 seconds. GameControllerScript2 resets a negative timeLeft to 0
            // on its next FixedUpdate.
            GameObject.Find("GameController").GetComponent<GameControllerScript2>().timeLeft-= 5;
            Instantiate(minusText, gameObject.transform.position, Quaternion.identity);
        }
        if (other.tag == "Apple")
        {
            fruitSound.Play();
            hasScored = true;
            count += 40;
            other.GetComponent<Rigidbody2D>().gravityScale = 5;
            Instantiate(red, other.transform.position, Quaternion.identity);
            Instantiate(red1, other.transform.position, Quaternion.identity);
            Instantiate(red2, other.transform.position, Quaternion.identity);
            Instantiate(score, gameObject.transform.position, Quaternion.identity);
        }
       
        if(other.tag=="Gem")
        {
            fruitSound.Play();
            other.GetComponent<Rigidbody2D>().gravityScale = 5;
            hasScored = true;
            count += 100;
            Instantiate(green, other.transform.position, Quaternion.identity);
            Instantiate(green1, other.transform.position, Quaternion.identity);
            Instantiate(green2, other.transform.position, Quaternion.identity);
            Instantiate(score100, gameObject.transform.position, Quaternion.identity);
           
        }
        if (other.tag == "Cherry")
        {
           
            fruitSound.Play();
            other.GetComponent<Rigidbody2D>().gravityScale = 5;
            hasScored = true;
            count += 40;
            Instantiate(red, other.transform.position, Quaternion.identity);
            Instantiate(red1, other.transform.position, Quaternion.identity);
            Instantiate(red2, other.transform.position, Quaternion.identity);
            Instantiate(score, gameObject.transform.position, Quaternion.identity);
        }
    }
}
