/*
 * Runs the level 2 spoon. Dragging makes it follow the pointer one unit to the left and shows
 * LipsOpen, while contact with a collider tagged Kid plays sound2 and fades the spoon's own alpha
 * by 0.01 per frame. Releasing an empty spoon makes the face happy and shows the completion
 * dialogue. An empty spoon that is not dragged slides left, shows part and runs SpoonWait.
 */
using UnityEngine;
using System.Collections;

public class SpoonScript : MonoBehaviour {

	private AudioSource[] sounds;
	private AudioSource sound1;
	private AudioSource sound2;
	private Collider2D[] colls;
	private Collider2D coll2;
	public GameObject LipsOpen;
	
	bool touchingKid=false;
	bool drag=false;
	
	public GameObject part;
	
	private int getPef;
	
	public GameObject FaceExpressionObject;
	public GameObject levelcompletedialogue;
	
	Vector3 pos=new Vector3(1.71f,-1.64f,0);
	Vector3 finalPos=new Vector3(10,0,0);

	void OnMouseDown(){
	
		// With playOnAwake set, the disabled sound1 replays when the exit branch enables it.
		sound1.playOnAwake=true;
		sound1.enabled=false;
		// Only the second collider becomes a trigger during a drag, so it can enter the kid's
		// collider.
		coll2.isTrigger=true;
		drag=true;
		LipsOpen.SetActive(true);
		
	}
	
	void OnMouseUp(){
		
		coll2.isTrigger=false;
		drag=false;
		
		LipsOpen.SetActive(false);

		if(!drag)
		{
			if(GetComponent<Renderer>().material.color.a <=0)
			{
				FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY,true);
				levelcompletedialogue.SetActive(true);
			}
		}
	}
	
	void Start () {
	
		sounds=GetComponents<AudioSource>();
		sound1=sounds[0];
		sound2=sounds[1];
		
		colls=GetComponents<Collider2D>();
		coll2=colls[1];
		
		// The kid's collider is enabled so the spoon's trigger can detect it.
		GameObject.Find("level 2_kid").GetComponent<Collider2D>().enabled=true;
		
		getPef = PlayerPrefs.GetInt("unl2");
		
		sound1.Play();
	}

	// Update is called once per frame
	void Update () {
		
		

		if(touchingKid == true){
		
			// The >= 0 guard allows one more step once alpha is tiny, so it can end just below
			// zero, for example 0.005 to -0.005; the <= 0 checks below still count that as empty.
			if(GetComponent<Renderer>().material.color.a >=0){

				float alpha=GetComponent<Renderer>().material.color.a;
				alpha-=0.01f;
				GetComponent<Renderer>().material.color=new Color(1,1,1,alpha);
			
			}
		}
		
		
		if(GetComponent<Renderer>().material.color.a <=0)
		{		
			sound2.enabled = false;
		}
		
		if(!drag){
			
			if(GetComponent<Renderer>().material.color.a <=0)
			{
				LipsOpen.SetActive(false);
				
				// Moves toward a point 10 units left of itself every frame, a steady slide of 15
				// units per second.
				transform.position=Vector3.MoveTowards(transform.position,transform.position-finalPos,Time.deltaTime*15);

				sound1.enabled = true;
			
				if(part != null)
				{
					part.SetActive(true);
				}
			
				// Starts again on every exit frame; destroying the spoon one second after the
				// first start ends all runs.
				StartCoroutine(SpoonWait());
				return;
			}
			
		}
		
		if(drag){
					
			Vector3 mousPosition=Camera.main.ScreenToWorldPoint(Input.mousePosition);			
			gameObject.transform.position=(Vector2)mousPosition+new Vector2(-1,0);
			
		} 
		else
		{
			gameObject.transform.position=Vector3.MoveTowards(transform.position,pos,Time.deltaTime*15);						
		}
	}


	void OnTriggerEnter2D(Collider2D other)
	{

		// Only colliders tagged Kid start feeding, while any trigger exit stops it.
		if(other.tag =="Kid")
		{ 
				sound2.Play();					
				touchingKid = true;							
		}      
		
	}

	void OnTriggerExit2D()
	{
		if(sound2!=null)
		{	
			sound2.Stop();
		}
		
		touchingKid = false;
		
	}

	
	IEnumerator SpoonWait()
	{
		
		// Removes every object tagged Wnd at once, before the one-second wait.
		GameObject[] bWounds=GameObject.FindGameObjectsWithTag("Wnd");
		
		foreach(GameObject t in bWounds)
		{
			Destroy(t);
		}
		
		yield return new WaitForSeconds(1);
		// Both flags are stored as 1 before the spoon is destroyed.
		PlayerPrefs.SetInt("SavedLeve2",1);
		PlayerPrefs.SetInt("showpopupicon",1);
		Destroy(gameObject);
	}

}
