/*
 * Second variant of the stop button, hidden by miniGameDestroy2 and writing 2 to
 * MiniGameDOScritp.mapCount. MGameDOpen moves amb1 to posMiniGame2R or posMiniGame2, depending on
 * where it stands, stores VanPos 16, disables only this button and shows the dialogue. Unlike the
 * other variants, it leaves the named map buttons alone. dialougeClose hides the dialogue and
 * backdrop again, but this button stays disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameDOScritp2 : MonoBehaviour {


    public Sprite van1;
    public Sprite van2;
    public GameObject amb1;
    public GameObject amb2;

    public GameObject dialouge;
    public GameObject bg;
    public GameObject arrowButton;
    int count;

    Vector3 posMiniGame1 = new Vector3(1.09f, -2.69f, 0);
    Vector3 posMiniGame1R = new Vector3(1.12f, -2.62f, 0);
    Vector3 pos5 = new Vector3(0.25f, -0.05f, 0);
    Vector3 pos4 = new Vector3(-0.57f, -0.69f, 0);
    Vector3 PosReturn4 = new Vector3(0.95f, -1.53f, 0);
    Vector3 pos3 = new Vector3(1.05f, -1.58f, 0);
    Vector3 PosReturn3 = new Vector3(0.95f, -1.53f, 0);
    Vector3 pos1 = new Vector3(0.026f, -3.719f);
    Vector3 posReturn1 = new Vector3(0.30f, -3.57f, 0);
    Vector3 pos2 = new Vector3(0.82f, -3.28f, 0);
    Vector3 posReturn2 = new Vector3(0.77f, -3.21f, 0);
    Vector3 posMg = new Vector3(1.33f, -2.37f, 0);
    Vector3 posRMg = new Vector3(1.33f, -2.37f, 0);
    Vector3 posMiniGame2 = new Vector3(0.58f, -1.46f, 0);
    Vector3 posMiniGame2R = new Vector3(-0.15f, -1.26f, 0);
	

	
	void Start ()
	{
	    // A missing key reads as 0, so only a stored 1 hides the button and its arrow.
	    count = PlayerPrefs.GetInt("miniGameDestroy2");
		if(count == 1)
		{
		GetComponent<Button>().enabled = false;
        GetComponent<Image>().enabled = false;
		arrowButton.GetComponent<Image>().enabled = false;
    }
	}
     public void MGameDOpen()
     {
		 MiniGameDOScritp.mapCount = 2;
         GetComponent<AudioSource>().Play();
         // Only pos5, pos4 and PosReturn4 lead here. Both branches set the same mirrored scale, so
         // only the sprite and the target differ.
         if (amb1.transform.position == pos5 || amb1.transform.position == pos4 || amb1.transform.position == PosReturn4 )
         {
             amb1.GetComponent<SpriteRenderer>().sprite = van2;
             amb1.transform.position = posMiniGame2R;
			 amb1.transform.localScale = new Vector3 (-1 , 1, 1);
             // Van position code 16 is saved for this stop.
             PlayerPrefs.SetInt("VanPos", 16);
             GetComponent<Button>().enabled = false;
             bg.SetActive(true);
             dialouge.SetActive(true);
         }
		 else if (amb1.transform.position == pos1 || amb1.transform.position == posReturn1 || amb1.transform.position == pos2 || amb1.transform.position == posReturn2 
		                        || amb1.transform.position == pos3 || amb1.transform.position == PosReturn3 || amb1.transform.position == posMg || amb1.transform.position == posRMg)
         {		
		     // pos3 and the posMg pair lead here, although the first variant puts them in its
		     // first branch; here they end at posMiniGame2 with van1.
		     amb1.GetComponent<SpriteRenderer>().sprite = van1;
             amb1.transform.position = posMiniGame2;
			amb1.transform.localScale = new Vector3(-1,1,1);
             GetComponent<Button>().enabled = false;
             PlayerPrefs.SetInt("VanPos", 16 );
             bg.SetActive(true);
             dialouge.SetActive(true);
         }
         else
         {
             // An unmatched position moves nothing and writes no VanPos.
             GetComponent<Button>().enabled = false;
         }
		 // Shown on every path, including the unmatched one.
		 bg.SetActive(true);
         dialouge.SetActive(true);
		 
          
     }
	/// <summary>
	/// Undoes only the SetActive calls. The Button disabled in MGameDOpen stays off and VanPos
	/// stays stored.
	/// </summary>
	public void dialougeClose()
	{
		dialouge.SetActive(false);
		bg.SetActive(false);
	}

}
