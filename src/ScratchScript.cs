/*
 * While a 2D collider stays inside the trigger, this sprite fades a little each frame; once alpha
 * reaches zero, the part object is shown.
 */
using UnityEngine;

public class ScratchScript : MonoBehaviour {

	public GameObject part;
	bool touched;
	float alpha;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<Renderer>().material.color.a <=0 && part !=null){
			part.SetActive(true);
		}

		if(touched){
			alpha = GetComponent<Renderer>().material.color.a;
			// At 0.006 per frame, fading from full alpha takes about 167 frames of contact.
			alpha = alpha - 0.006f;
			GetComponent<Renderer>().material.color = new Color (1f,1f,1,alpha);
		}
	
	}

	void OnTriggerEnter2D(Collider2D other){
		touched = true;
	}

	void OnTriggerExit2D(){
		touched = false;
	}
}
