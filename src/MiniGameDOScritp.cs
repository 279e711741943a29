/*
 * Map button for one mini-game stop. MGameDOpen checks where amb1 stands and, for a known spot,
 * swaps its sprite, moves it beside this stop, stores VanPos 13, locks the named map buttons and
 * shows the dialogue. The branch depends on exact matches between amb1's position and the listed
 * coordinates. Start hides the button and its arrow once miniGameDestroy holds 1. The static
 * mapCount is shared with the two other variants, and each of them writes its own value to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameDOScritp : MonoBehaviour {


    public Sprite van1;
    public Sprite van2;
    public GameObject amb1;
    public GameObject amb2;

    public GameObject dialouge;
    public GameObject bg;

    /// <summary>
    /// Shared by all three variants, which set 1, 2 or 5 when opened; until then it holds 4.
    /// </summary>
    public static int mapCount = 4;
    public GameObject arrowButton;
    int count;

    /// <summary>
    /// Compared with == against amb1's world position; Vector3 equality allows only a tiny
    /// tolerance, so amb1 must sit almost exactly on one of these spots for a branch to match.
    /// </summary>
    Vector3 posMiniGame1 = new Vector3(1.09f, -2.69f, 0);
    Vector3 posMiniGame1R = new Vector3(1.12f, -2.62f, 0);
    Vector3 pos5 = new Vector3(0.25f, -0.05f, 0);
    Vector3 pos4 = new Vector3(-0.57f, -0.69f, 0);  
    /// <summary>
    /// Same coordinates as PosReturn3, so both tests in the first branch match the same spot; posMg
    /// and posRMg below are likewise equal.
    /// </summary>
    Vector3 PosReturn4 = new Vector3(0.95f, -1.53f, 0);
    Vector3 pos3 = new Vector3(1.05f, -1.58f, 0);
    Vector3 PosReturn3 = new Vector3(0.95f, -1.53f, 0);
    /// <summary>
    /// Two-argument constructor, so z is 0 like the others.
    /// </summary>
    Vector3 pos1 = new Vector3(0.026f, -3.719f);
    Vector3 posReturn1 = new Vector3(0.30f, -3.57f, 0);
    Vector3 pos2 = new Vector3(0.82f, -3.28f, 0);
    Vector3 posReturn2 = new Vector3(0.77f, -3.21f, 0);
    Vector3 posMg = new Vector3(1.33f, -2.37f, 0);
    Vector3 posRMg = new Vector3(1.33f, -2.37f, 0);
	
	void Start ()
	{
	    // GetInt returns 0 for a key never set, so the button stays visible until a 1 is stored.
	    count = PlayerPrefs.GetInt("miniGameDestroy");
		if(count == 1)
		{
		GetComponent<Button>().enabled = false;
        GetComponent<Image>().enabled = false;
		arrowButton.GetComponent<Image>().enabled = false;
    }
	}
     public void MGameDOpen()
     {
		mapCount=1;
         GetComponent<AudioSource>().Play();
		  // First group of spots: amb1 gets van2, moves to posMiniGame1R and is mirrored by the
		  // negative x scale.
		  if (amb1.transform.position == pos5 || amb1.transform.position == pos4 || amb1.transform.position == PosReturn4 || amb1.transform.position == pos3 || amb1.transform.position == PosReturn3 || amb1.transform.position == posMg || amb1.transform.position == posRMg )
         {
             amb1.GetComponent<SpriteRenderer>().sprite = van2;
			 amb1.transform.position = posMiniGame1R;
             amb1.transform.localScale = new Vector3(-1, 1, 1);
			 // The other variants store 16 and 17 under the same key.
			 PlayerPrefs.SetInt("VanPos",13);
             // Find returns only active objects with these exact names; a missing one gives null
             // and the call throws, so the dialogue never opens.
             GameObject.Find("1Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("2Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("4Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("5Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("MgEna").GetComponent<Button>().enabled = false;
             GameObject.Find("3Ena").GetComponent<Button>().enabled = false;
			 // Nothing in this class turns this button back on.
			 GetComponent<Button>().enabled = false;
			 bg.SetActive(true);
			 dialouge.SetActive(true);
			print("condition1...");
         }
         else  if (amb1.transform.position == pos1 || amb1.transform.position == posReturn1 || amb1.transform.position == pos2 || amb1.transform.position == posReturn2)
         {
             // Second group, the pos1/pos2 spots: amb1 gets van1, moves to posMiniGame1 and keeps
             // normal scale.
             amb1.GetComponent<SpriteRenderer>().sprite = van1;
             amb1.transform.position = posMiniGame1;
             amb1.transform.localScale = new Vector3(1, 1, 1);
			 GameObject.Find("1Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("2Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("4Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("5Ena").GetComponent<Button>().enabled = false;
             GameObject.Find("MgEna").GetComponent<Button>().enabled = false;
             GameObject.Find("3Ena").GetComponent<Button>().enabled = false;
			 GetComponent<Button>().enabled = false;
			 PlayerPrefs.SetInt("VanPos",13);
			 bg.SetActive(true);
			 dialouge.SetActive(true);
				 print("condition2...");
         }
		 else
		{
		    // Any other position leaves amb1 in place and writes no VanPos; the buttons are still
		    // locked.
		    GameObject.Find("1Ena").GetComponent<Button>().enabled = false;
            GameObject.Find("2Ena").GetComponent<Button>().enabled = false;
            GameObject.Find("4Ena").GetComponent<Button>().enabled = false;
            GameObject.Find("5Ena").GetComponent<Button>().enabled = false;
            GameObject.Find("MgEna").GetComponent<Button>().enabled = false;
            GameObject.Find("3Ena").GetComponent<Button>().enabled = false;
			GetComponent<Button>().enabled = false;
			print("condition3...");
		
		
		}
		// Runs on every path, so even the third branch opens the dialogue.
		bg.SetActive(true);
			 dialouge.SetActive(true);

     }

}
