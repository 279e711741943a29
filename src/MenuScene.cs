/*
 * Menu button driven by ActionManager's queue. The object named playbtn1 pulses between 0.75 and
 * full scale forever, shrinks to 0.8 while pressed and resumes pulsing on release. PlayAction,
 * sent by SequenceArr, waits d seconds, plays this object's AudioSource through CallFunc and then
 * scales to one over 0.2 s.
 */
using UnityEngine;
using cocos2d;

public class MenuScene : ActionManager {


	void Start () 
	{
		// 0.6667 is 2/3, fixing a width-to-height ratio of 2:3.
		Camera.main.aspect= 0.66666666f;
		
		
		
		if (gameObject.name.Equals ("playbtn1")) {
			
			AddAction(new RepeateForever(new Sequence(new ScaleTo(new Vector3(0.75f,0.75f,1),0.5f),new ScaleTo(new Vector3(1,1,1),0.5f))));

			
		}
		
		
		
		
	}
	
	
	private static float delay=0;
	
	
	void PlayAction(float d)
	{

		AddAction(new Sequence(new Delay(d), new CallFunc("PlayPopupSound"), new ScaleTo(Vector3.one, 0.2f)));
		
	}
	
	void PlayPopupSound(){
		
		GetComponent<AudioSource>().Play();
		
	}
	
	void ChangeScene(){
		
		print("chaging scene here.........");
		Application.LoadLevel(Application.loadedLevelName);
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		UpdateActions();	
	}


	void OnMouseDown()
	{
		
		if (gameObject.name.Equals ("playbtn1")) {
			
			// The RepeateForever pulse never completes, so it must be cleared or it would
			// overwrite the pressed scale on the next frame.
			ClearAllActions();
			transform.localScale=new Vector2(0.8f,0.8f);
		}
		
	}
	
	
	void OnMouseUp()
	{
		if (gameObject.name.Equals ("playbtn1")) {
			
			transform.localScale=Vector2.one;
			// A new pulse is queued because the old one was cleared; its first ScaleTo takes the
			// scale of one set above as its start.
			AddAction(new RepeateForever(new Sequence(new ScaleTo(new Vector3(0.75f,0.75f,1),0.5f),new ScaleTo(new Vector3(1,1,1),0.5f))));
			
		}

	}
	
	
	
}
