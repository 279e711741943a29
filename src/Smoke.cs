/*
 * Turns a tapped object into fading smoke. A tap plays its sound, increments the shared count1 and
 * sets tapped. From then on, each frame disables its collider, animator and FlyScript, copies the
 * sprite from bee_die_smoke and lowers its alpha by 0.01.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {
	
	public static int count1=0; 
	bool tapped=false;

	void Start () {
	
		// count1 is static, so every instance's Start resets the shared tally.
		count1 = 0;
		AddMap.flaginterstitial=true;
		
	}
	
	// Update is called once per frame
	void Update () {

		if(tapped == true){

			GetComponent<Collider2D>().enabled = false;
			GetComponent<Animator>().enabled = false;
			GetComponent<FlyScript>().enabled = false;
			gameObject.GetComponent<SpriteRenderer>().sprite = GameObject.Find("bee_die_smoke").GetComponent<SpriteRenderer>().sprite;
			
			float alpha = GetComponent<Renderer>().material.color.a;
			alpha -= 0.01f;
			GetComponent<Renderer>().material.color = new Color (1, 1, 1, alpha); 
			
		}
		
		
	}
	
	void OnMouseDown(){
		
		GetComponent<AudioSource> ().Play ();
		
		count1++;
		
		tapped = true;
		
		Debug.Log (count1);
		
	}
	
}
