/*
 * Draggable cream tool. While held it follows the mouse, shows the open sprite and enables the
 * colliders of every object tagged Wnd; on release it disables them and shows the closed sprite.
 * Each frame it destroys Wnd objects whose material alpha is 0.1 or below. When it is not held and
 * the shared WoundClear.count reaches 7, it runs CreamControl. Otherwise it eases back toward pos
 * at up to 15 units per second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cream : MonoBehaviour {

	public Sprite creamOpen, creamClose;
	private GameObject[] wounds;
	public GameObject FaceExpressionObject;
	bool drag;
	Vector3 pos = new Vector3(-2.47f,2.58f, 0);
	public List<GameObject> arrows;
	Vector3 posOut = new Vector3 (-10, 0, 0);
	public float duration;
	Coroutine m_coroutine;

	// Use this for initialization
	void Start () {

		GetComponent<AudioSource> ().Play ();

	}

	// Update is called once per frame
	void Update () {

		// The search runs every frame because wounds are destroyed below, so an array kept from an
		// earlier frame would list removed objects.
		wounds = GameObject.FindGameObjectsWithTag ("Wnd");
		
		foreach (GameObject obj in wounds) {
			
			if (obj.GetComponent<Renderer> ().material.color.a <= 0.1f) {
				
				Destroy(obj);
			}
		}

		if (drag) {
			
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			gameObject.transform.position = new Vector3 (mousePos.x, mousePos.y);
		}
		
		else if (!drag && WoundClear.count==7 ) {

			// Disabling its own collider first stops a new press from restarting the drag while
			// CreamControl runs.
			GetComponent<Collider2D>().enabled=false;
			
			StartCoroutine(CreamControl());
		}
		
		else  {
			
			transform.position=Vector3.MoveTowards (transform.position, pos, Time.deltaTime * 15f);
		}
	}
	
	void OnMouseDown () {
		// playOnAwake makes the source play again when CreamControl re-enables it; disabling it
		// here silences it while held.
		GetComponent<AudioSource> ().playOnAwake = true;
		
		GetComponent<AudioSource> ().enabled = false;
		// Wound colliders are enabled only during a drag, so only the held cream can touch them.
		wounds = GameObject.FindGameObjectsWithTag ("Wnd");
		
		foreach (GameObject wound in wounds) {
			
			wound.GetComponent<Collider2D>().enabled=true;
		}
		if (m_coroutine != null) {StopCoroutine(m_coroutine);}
		m_coroutine=StartCoroutine (ArrowSequence());
		drag = true;
		
		GetComponent<SpriteRenderer>().sprite = creamOpen;
	}


	void OnMouseUp(){

		wounds = GameObject.FindGameObjectsWithTag ("Wnd");
		
		foreach (GameObject wound in wounds) {
			
			wound.GetComponent<Collider2D>().enabled=false;
		}

		foreach (GameObject arrow in arrows) {
		
			arrow.SetActive(false);
			

		}
		drag = false;
		
		GetComponent<SpriteRenderer>().sprite = creamClose;

	}


	/// <summary>
	/// Takes one step of up to 15 * deltaTime toward +x, because posOut is negative. It waits 0.4
	/// s, enables SpoonScript on the object named spoon-filled, then waits 1 s more and destroys
	/// this object. Destroy takes effect at the end of the frame, so the count reset on the next
	/// line still runs.
	/// </summary>
	IEnumerator CreamControl()
	{
		gameObject.transform.position=Vector3.MoveTowards (gameObject.transform.position, gameObject.transform.position-posOut,Time.deltaTime*15f);
		
		GetComponent<AudioSource> ().enabled = true;
		yield return new WaitForSeconds(0.4f);
		
		GameObject.Find ("spoon-filled").GetComponent<SpoonScript> ().enabled = true;
		yield return new WaitForSeconds(1f);
		Destroy (gameObject);
		WoundClear.count=0;
	}
	IEnumerator ArrowSequence(){
		
		foreach (GameObject arrow in arrows) {
			
			arrow.SetActive(true);
		}
		
		yield return new WaitForSeconds (duration);
		
		foreach (GameObject arrow in arrows) {
			
			arrow.SetActive(false);
			
		}
		
		
		
		
	}






}
