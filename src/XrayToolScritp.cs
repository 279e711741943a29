/*
 * Each frame, once BoonScript6.count equals six, it enables SmanageScript on the Smanage object,
 * hides the bone minigame outline and destroys itself. After the named kid character enters its
 * trigger, it hides hButton and slides sceneOut toward the origin.
 */
using UnityEngine;


public class XrayToolScritp: MonoBehaviour {
	
	private Vector3  posIn = new Vector3 (-2.067f, 2.063f, 0);
	
	public GameObject hButton;
	private bool slidingIn;
	private int kidTouches;
	
	Vector3 pos;
	public GameObject sceneOut;
	Vector3 scencePosIn = new Vector3 (0, 0, 0);
	Vector3 scencePosOut = new Vector3 (-8.66f, 0, 0);
	
	bool drag;
	
	void Start(){
	}
	
	void OnMouseDown (){
		drag = true;
	}
	void OnMouseUp(){
		drag = false;
	}
	
	void Update(){
		
		if (BoonScript6.count==6) {
			GameObject.Find ("Smanage").GetComponent<SmanageScript> ().enabled = true;
			GameObject.Find ("BoneMiniGame 1_Outline").SetActive (false);
			Destroy (gameObject);
		}
		if(slidingIn){
			
			hButton.SetActive (false);
			// Moves at most ten units per second, independent of frame rate, and stops exactly at
			// the origin.
			sceneOut.transform.position =Vector3.MoveTowards(sceneOut.transform.position,scencePosIn,Time.deltaTime*10);
			
			
		}
		

	}
	
	void OnTriggerEnter2D (Collider2D other){
	
		if (other.name =="DoctorKids_character_kid boy 1"){
			kidTouches ++;
			slidingIn = true;
		}	
	}		
	
	
	
}
