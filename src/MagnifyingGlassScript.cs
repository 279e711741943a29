using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A draggable magnifier. While held it follows the pointer, and once released it glides back to
/// pos. While its trigger overlaps another collider, the front Image fills each frame. At full fill
/// it shows jerms and jBack and deactivates itself.
/// </summary>
public class MagnifyingGlassScript : MonoBehaviour {
	public GameObject hButton;
	bool drag;
	public GameObject back;
	public Image front;
	public GameObject jerms;
	public GameObject jBack;
	Vector3 pos=new Vector3(2.24f,-2.81f,0);
	bool touching = false;
	AudioSource[] sounds;
	AudioSource sound1;
	AudioSource sound2;
	void OnMouseDown()
	{
		// The collider is a trigger only during a drag, so overlap, and the filling, can only
		// happen while the glass is held.
		GetComponent<Collider2D> ().isTrigger = true;
		GameObject.Find("throat_kid").GetComponent<Renderer>().sortingOrder = 5;
		drag = true;
	}
	void OnMouseUp()
	{
		GetComponent<Collider2D> ().isTrigger = false;
		GameObject.Find("throat_kid").GetComponent<Renderer>().sortingOrder = -5;
		drag = false;
	}

	void Start () {
		        sounds = GetComponents<AudioSource>();
		        // Needs at least two AudioSources on this object. sound2 is switched on and off by
		        // the overlap callbacks.
		        sound1 = sounds[0];
		        sound2 = sounds[1];

		        sound1.Play();




		hButton.SetActive (true);
		AddMap.flaginterstitial = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (touching) {
			back.SetActive (true);
			// The fill grows per frame, not per second. At 0.009 a frame it reaches 1 on the 112th
			// frame, about 1.9 s at 60 fps. Leaving the overlap resets the fill to 0.
			front.fillAmount += .009f;
		} else if (!touching)	front.fillAmount = 0;

		if (front.fillAmount >= 1) {
			jerms.SetActive (true);
			back.SetActive (false);
			jBack.SetActive (true);
			gameObject.SetActive (false);
		}


		if (!drag) {
			transform.position = Vector3.MoveTowards (transform.position, pos, Time.deltaTime * 15);
		}

		if (drag) {
			Vector3 mgPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The glass sits 0.55 left of and 0.6 above the pointer, and building a Vector2 sets z
			// to 0.
			transform.position = new Vector2 (mgPos.x -0.55f, mgPos.y + 0.6f);
		}
	}
	void OnTriggerEnter2D(){
		sound2.enabled = true;
		touching = true;
	}
	void OnTriggerExit2D(){
		sound2.enabled = false;
		touching = false;
	}
}
