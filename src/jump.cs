/*
 * A germ that the player taps in the throat mini game: the tap plays a sound, adds 0.12 to the
 * front fill, removes the collider and fades the germ with the germ1_die sprite. Once the fill is
 * near full, the sad lips are raised in sorting order and chagescene is scheduled. chagescene
 * removes the throat background, hides the tongue, reports TaskCompleted, starts the throat tool's
 * star animation and hides back.
 */
using UnityEngine;
using UnityEngine.UI;


public class jump : MonoBehaviour 
{
	bool tapped;
	public Image front;
	public GameObject back;

	bool flagchangescene=true;
	// Use this for initialization
	void Start ()
	{
		
	}
	// Update is called once per frame
	void Update () 
	{
		if (tapped)
		{
			
			GetComponent<Animator>().enabled=false;
			GetComponent<SpriteRenderer>().sprite= GameObject.Find("germ1_die sprite").GetComponent<SpriteRenderer>().sprite;
			//dead animation
			float alpha = GetComponent<Renderer>().material.color.a;
			alpha -=0.05f;
			GetComponent<Renderer>().material.color = new Color (1,1,1,alpha);
		}
		// Eight taps of 0.12 give 0.96, so a ninth tap is needed to pass 0.99.
		if(front.fillAmount>=0.99f)
		{
			//red tonsle animation
			if(GameObject.Find("level 1_kid_lips_sad")!=null)
			{
				GameObject.Find("level 1_kid_lips_sad").GetComponent<Renderer> ().sortingOrder = 2;	
			}
			if (GameObject.Find("throat mini game_bg_A")!=null)
			{
				// This schedules another call every frame while the background exists. chagescene
				// checks for the background again, so later calls only deactivate back.
				Invoke("chagescene",1f);
			}
		
		}
		
	}
	void OnMouseDown()
	{
		GetComponent<AudioSource>().Play();
		front.fillAmount+=0.12f;
		tapped=true;
		Destroy(GetComponent<CircleCollider2D>());
	}
	void chagescene()
	{
		if (GameObject.Find("throat mini game_bg_A")!=null)
		{
			GameObject.Find("throat mini game_bg_A").GetComponent<AudioSource>().enabled=false;
		
			Destroy (GameObject.Find ("throat mini game_bg_A"));
			if (GameObject.Find ("tongue")) {
				GameObject.Find("tongue").SetActive(false);
				
				GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage ("TaskCompleted");
				
				GameObject.Find ("tools").transform.Find ("throat_tool").GetComponent<Staranimation> ().enabled = true;
			}
		}
		back.SetActive(false);
	}
}
