/*
 * Drives a draggable item. Pressing it swaps the looping sound, shows the arrow hints for duration
 * seconds and makes the item follow the mouse. Releasing it eases the item back toward scenePos.
 * Start must run before any mouse event, because it caches the first two AudioSources on this
 * object. When the item is released with the hFront image fully filled, the character turns happy
 * and the tray is shown and told to move in. Update then destroys hBack and starts CottonOut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CottonManager4 : MonoBehaviour {

	public GameObject hBack;
	private bool drag=false;
	public Image hFront;
	public List<GameObject> arrows;
	AudioSource[] sounds;
	AudioSource sound1,sound2;
	Vector3 exitOffset=new Vector3(-10,0,0);
	Vector3 scenePos = new Vector3 (-2.17f, 2.57f, 0);
	public float duration;
	Coroutine m_coroutine;

	public GameObject FaceExpressionObject;
	public GameObject trayObject;

	void OnMouseDown () {
		// playOnAwake makes the source start playing again when CottonOut re-enables it; disabling
		// it here silences it during the drag.
		sound1.playOnAwake = true;
	
		sound1.enabled = false;
		sound2.Play ();
		// Stopping the earlier run keeps it from hiding the arrows too soon when the item is
		// pressed again within duration seconds.
		if (m_coroutine != null) {StopCoroutine(m_coroutine);}
		m_coroutine=StartCoroutine (ArrowSequence());
		drag = true;
	}

	void OnMouseUp(){
		sound2.Stop ();
		foreach (GameObject A in arrows) {
		
			A.SetActive(false);

		}
		drag = false;

		// drag was just set to false, so only the fill amount decides this branch.
		if (!drag && hFront.fillAmount>=1) {

			FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY,false);
			trayObject.SetActive (true);
			trayObject.SendMessage("TrayMovesIn");

			}
	}
	void Start()
	{
		sounds = gameObject.GetComponents<AudioSource>();
		sound1 = sounds[0];
		sound2 = sounds[1];
		sound1.Play ();
	}

	void Update () {
		if (!drag && hFront.fillAmount == 1) {
			
			Destroy(hBack);

			StartCoroutine(CottonOut());
			
			
		}
		
		else if (drag) {
			
			hBack.SetActive (true);
			// The z value from ScreenToWorldPoint is dropped: assigning a Vector2 to position sets
			// z to 0.
			Vector3 clickPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			transform.position = new Vector2 (clickPoint.x, clickPoint.y);
		
		}
		
		else {
			
			hBack.SetActive (false);
			
			
			// Moves at most 15 units per second, so the item glides back rather than jumping.
			transform.position = Vector3.MoveTowards (transform.position, scenePos, Time.deltaTime * 15f);
			
		}
	}

	IEnumerator CottonOut()
	{
		yield return new WaitForSeconds(0.1f);
		// exitOffset is (-10,0,0), so subtracting it aims at a point 10 units to the right; each
		// call moves only one 15 * deltaTime step.
		transform.position=Vector3.MoveTowards (transform.position, transform.position - exitOffset,Time.deltaTime*15f);
		
		sound1.enabled=true;
	}

	IEnumerator ArrowSequence(){
		
		foreach (GameObject A in arrows) {
			
			A.SetActive(true);
		}
		
		yield return new WaitForSeconds (duration);
		
		foreach (GameObject A in arrows) {
			
			A.SetActive(false);
			
		}
		
		
		
		
	}

}
