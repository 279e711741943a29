/*
 * Runs a spoon the player drags to a mouth. Any trigger contact plays sounds[1], shows mOpen and
 * fades spoon-filled by 0.01 alpha per frame. When this object's own material alpha is at or below
 * zero and it is not being dragged, it slides left and re-enables sound1. It also starts a
 * coroutine that shows the tray after 0.5 s and enables CCMoveTo on its parent. Otherwise the
 * released spoon returns to posIn.
 */
using UnityEngine;
using System.Collections;

public class SpoonL5 : MonoBehaviour {

	public GameObject tray;
	public GameObject mOpen;
	public GameObject sLips;

	private AudioSource[] sounds;
	private AudioSource sound1;
	private AudioSource sound2;
	
	private Collider2D[] colls;
	private Collider2D col1;
	private Collider2D col2;

	bool feeding=false;
	bool drag=false;

	public GameObject FaceExpressionObject;

	Vector3 posIn=new Vector3(1.76f,-1.8f,0);
	Vector3 exitOffset=new Vector3(10,0,0);

	// Use this for initialization
	void Start () {
	
		sounds=GetComponents<AudioSource>();		
		sound1=sounds[0];
		sound2=sounds[1];
		
		GetComponent<AudioSource>().Play();
		
		// Needs at least two Collider2D components; only col2 switches to trigger mode during a
		// drag.
		colls=GetComponents<Collider2D>();
		col1=colls[0];
		col2=colls[1];
		
	}
	
	void  OnMouseDown()
	{
		mOpen.SetActive(true);		
		col2.isTrigger=true;
		// Disabling the AudioSource stops it; with playOnAwake set, it restarts when it is enabled
		// again.
		GetComponent<AudioSource> ().playOnAwake=true;
		GetComponent<AudioSource> ().enabled=false;
		drag=true;
		
	}
	
	void OnMouseUp()
	{
		col2.isTrigger=false;
		drag=false;
		
		mOpen.SetActive(false);
		
	}

	// Update is called once per frame
	void Update () {

		if(GetComponent<Renderer>().material.color.a <=0)
		{			
			mOpen.SetActive(false);
			sound2.enabled = false;
		}

		if(feeding ==true){

			float alpha=GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color.a;
			alpha-=0.01f;
			
			GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color=new Color(1,1,1,alpha);
			
		}
		
		if(!drag){

			if(GetComponent<Renderer>().material.color.a <=0)
			{
				
				// The target moves with the spoon, giving a steady leftward slide of 15 units per
				// second.
				transform.position=Vector3.MoveTowards(transform.position,transform.position-exitOffset,Time.deltaTime*15);
				
				sound1.enabled = true;
				StartCoroutine(Wait());
				
				transform.parent.gameObject.GetComponent<CCMoveTo>().enabled=true;
				
				// Skips the pull toward posIn so the leaving spoon is not drawn back.
				return;
			}
		}

		if(drag){
			
			Vector3 mousPosition=Camera.main.ScreenToWorldPoint(Input.mousePosition);			
			// Keeps the spoon one unit left of the pointer while it is held.
			transform.position=(Vector2)mousPosition+new Vector2(-1,0);
			
		} 
		
		else if(!drag)
		{
			transform.position=Vector3.MoveTowards(transform.position,posIn,Time.deltaTime*15);						
		}
	}

	/// <summary>
	/// Any trigger contact starts feeding, whatever the other collider is.
	/// </summary>
	void OnTriggerEnter2D()
	{
			
		feeding=true;		
		sound2.Play();
		mOpen.SetActive(true);
		
	}
	
	void OnTriggerExit2D()
	{
		feeding=false;
		sound2.Stop();
		mOpen.SetActive(false);
	}

	/// <summary>
	/// Shows the tray half a second after the spoon starts leaving.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);
		tray.SetActive(true);
	}
}
