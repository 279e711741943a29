/*
 * Third variant of the stop button, hidden by miniGameDestroy3 and writing 5 to
 * MiniGameDOScritp.mapCount. MGameDOpen moves amb1 beside this stop, stores VanPos 17, locks the
 * six named map buttons and this one, and shows the dialogue. dialougeClose re-enables the six
 * named buttons, but not this one. Example: amb1 at pos4 takes the first branch in the other two
 * variants, but the second branch here and ends at posMiniGame3.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameDOScritp3 : MonoBehaviour {


    public Sprite van1;
    public Sprite van2;
    public GameObject amb1;
    public GameObject amb2;

    public GameObject dialouge;
    public GameObject bg;
    public GameObject arrowButton;
	/// <summary>
	/// A separate object from dialouge; only ShowDialogue touches it.
	/// </summary>
	public GameObject dialogue;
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
    /// <summary>
    /// Differs from the second variant's posMiniGame2, while posMiniGame2R below matches it.
    /// </summary>
    Vector3 posMiniGame2 = new Vector3(-0.12f, -1.24f, 0);
    Vector3 posMiniGame2R = new Vector3(-0.15f, -1.26f, 0);
	/// <summary>
	/// Target of the second branch.
	/// </summary>
	Vector3 posMiniGame3 = new Vector3(.28f, -.65f, 0);
	
	
	
	void Start ()
	{
	    // A missing key reads as 0, so only a stored 1 hides the button and its arrow.
	    count = PlayerPrefs.GetInt("miniGameDestroy3");
		if(count == 1)
		{
		GetComponent<Button>().enabled = false;
        GetComponent<Image>().enabled = false;
		arrowButton.GetComponent<Image>().enabled = false;
    }
	}
	/// <summary>
	/// Activates dialogue only; bg is left as it is.
	/// </summary>
	public void ShowDialogue()
	{
		dialogue.SetActive(true);
	}
     public void MGameDOpen()
     {
		 MiniGameDOScritp.mapCount = 5;
         GetComponent<AudioSource>().Play();
         // Only an exact pos5 match leads here: van2, mirrored, moved to posMiniGame2R.
         if (amb1.transform.position == pos5 )
         {
             amb1.GetComponent<SpriteRenderer>().sprite = van2;
             amb1.transform.position = posMiniGame2R;
			 amb1.transform.localScale = new Vector3 (-1 , 1, 1);
             // Shared key; the other variants write 13 and 16.
             PlayerPrefs.SetInt("VanPos", 17);
             // Find sees only active objects with these exact names; a missing one throws before
             // the dialogue opens.
             GameObject.Find("1Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("2Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("4Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("5Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("MgEna").GetComponent<Button>().enabled = false;
             GameObject.Find("3Ena").GetComponent<Button>().enabled = false;
			 GetComponent<Button>().enabled = false;
             bg.SetActive(true);
             dialouge.SetActive(true);
         }
		 else if (amb1.transform.position == pos1 || amb1.transform.position == posReturn1 || amb1.transform.position == pos2 || amb1.transform.position == posReturn2 
		                        || amb1.transform.position == pos3 || amb1.transform.position == PosReturn3 || amb1.transform.position == posMg || amb1.transform.position == posRMg || amb1.transform.position == pos4 || amb1.transform.position == PosReturn4  )
         {		
		     // Every other listed spot, now including pos4 and PosReturn4, goes to posMiniGame3
		     // with van1 and normal scale.
		     amb1.GetComponent<SpriteRenderer>().sprite = van1;
             amb1.transform.position = posMiniGame3;
			amb1.transform.localScale = new Vector3(1,1,1);
			GameObject.Find("1Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("2Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("4Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("5Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("MgEna").GetComponent<Button>().enabled = false;
             GameObject.Find("3Ena").GetComponent<Button>().enabled = false;
             GetComponent<Button>().enabled = false;
             PlayerPrefs.SetInt("VanPos", 17 );
             bg.SetActive(true);
             dialouge.SetActive(true);
         }  
		 else
		 {
			// An unmatched position locks the buttons without moving amb1 or writing VanPos.
			GameObject.Find("1Ena").GetComponent<Button>().enabled = false;
			GameObject.Find("2Ena").GetComponent<Button>().enabled = false;
			GameObject.Find("4Ena").GetComponent<Button>().enabled = false;
			GameObject.Find("5Ena").GetComponent<Button>().enabled = false;
			GameObject.Find("MgEna").GetComponent<Button>().enabled = false;
			GameObject.Find("3Ena").GetComponent<Button>().enabled = false;
            GetComponent<Button>().enabled = false;
			
		  }		
		 
		
		 // Runs on every path, so the dialogue always opens.
		 bg.SetActive(true);
         dialouge.SetActive(true);
		 
		 
  }
  
  public void dialougeClose()
  {
	    // The buttons must be active for Find to reach them. This object's own Button is not
	    // re-enabled, so this stop stays locked after closing.
	    GameObject.Find("1Ena").GetComponent<Button>().enabled = true;
		GameObject.Find("2Ena").GetComponent<Button>().enabled = true;
		GameObject.Find("4Ena").GetComponent<Button>().enabled = true;
		GameObject.Find("5Ena").GetComponent<Button>().enabled = true;
		GameObject.Find("MgEna").GetComponent<Button>().enabled = true;
		GameObject.Find("3Ena").GetComponent<Button>().enabled = true;
		
		dialouge.SetActive(false); 
		bg.SetActive(false);
			
		
  }
 

}
