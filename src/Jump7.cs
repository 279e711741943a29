/*
 * A germ that the player taps: the tap plays a sound, adds 0.11 to the front fill, drops the
 * collider and fades the germ out using the germ1_die sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Jump7 : MonoBehaviour 
{
	
	bool tapped;
	public Image front;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
		// Wait is started every frame, so the Animator switches on 1.5 seconds after play begins.
		// After a tap, StopAllCoroutines cancels the queued runs.
		StartCoroutine (Wait ());
		if (tapped)
		{
			StopAllCoroutines ();
			GetComponent<Animator> ().enabled = false;
			GetComponent<SpriteRenderer> ().sprite = GameObject.Find ("germ1_die sprite").GetComponent<SpriteRenderer> ().sprite;
			//dead animation
			float alpha = GetComponent<Renderer>().material.color.a;
			// Alpha drops a fixed 0.05 per frame, so a fully opaque germ fades out in 20 frames.
			alpha -=0.05f;
			GetComponent<Renderer>().material.color = new Color (1,1,1,alpha);
		}

	}
	void OnMouseDown()
	{
		GetComponent<AudioSource>().Play();
		front.fillAmount+=0.11f;
		tapped=true;
		Destroy(GetComponent<CircleCollider2D>());
	}
	
	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (1.5f);
		GetComponent<Animator> ().enabled = true;
	}
}
