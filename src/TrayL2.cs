/*
 * Counts every collider entering the tray and gives it the pluckerIn sprite. It lifts the insect
 * sprite to the foreground, then drops its order back to 0 whenever the tray sits at its Awake
 * position again.
 */
using UnityEngine;

public class TrayL2 : MonoBehaviour {

	public  int count;
	public Sprite pluckerIn;
	public GameObject trayInsect;
	public GameObject kanta;

	private Vector3 trayPosOut;

	void Awake(){
		trayPosOut = transform.position;
	}

	void Start(){
		kanta.SetActive (false);
}

	void OnTriggerEnter2D(Collider2D other){
		count++;
		trayInsect.GetComponent<Renderer>().sortingOrder = 4;
		trayInsect.GetComponent<Renderer>().sortingLayerName = "ForeGround";
		other.gameObject.GetComponent<SpriteRenderer>().sprite = pluckerIn;
	}
	void Update(){
		if(gameObject.transform.position == trayPosOut){
			trayInsect.GetComponent<Renderer>().sortingOrder =0 ;
		}
	}
}
