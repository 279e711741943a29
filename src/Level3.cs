using UnityEngine;
using DG.Tweening;
using System;

public class Level3 : MonoBehaviour {

	Vector2 startpoint;
	GameObject spraypanel;
	public GameObject starparticle;
	/// <summary>
	/// Static so the count survives reloading this scene; Loaddefaultvalues must reset it before a
	/// new game.
	/// </summary>
	static int spraycount=0;
	bool flagdrill;
	static int gumdirtcount;
	static int teethdirtcount;
	//Use this function to reload the game 
	public static void Loaddefaultvalues()
	{
		spraycount=0;
		gumdirtcount=0;
		teethdirtcount=0;
	}
	
	/// <summary>
	/// One script serves several objects; each branch checks this object's name or tag, so renaming
	/// an object in the scene silently disables its branch.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		
		
		//drop down the spry and spary two or three sprayes on the mouth for the bad breath
		if(gameObject.name=="smokecollider" && col.name.Equals("mouthsprayedge"))
		{
			
			//check if smokecollider is parent
			if(transform.parent.transform.localScale.x>0)
			{
				//get the start point of the stick
				startpoint=col.transform.parent.parent.GetComponent<DragScript>().startpoint;
				
				
				//remove the drag object and collider object
				Destroy(col.transform.parent.parent.GetComponent<DragScript>());
				// Removing the drag script and collider stops the player from grabbing or
				// re-triggering the spray while it animates; MakeSprayDragable adds both back.
				Destroy(col.transform.parent.parent.GetComponent<BoxCollider2D>());
				
				
				//move the stick down on the mouth
				col.transform.parent.parent.transform.DOLocalMove(new Vector3(1.781681f,-0.99f,0f),0.5f).SetEase(Ease.Linear).SetDelay(0.5f).
					OnComplete(SprayParticle);
				// Kept so the tween callbacks SprayParticle, StopParticle and MakeSprayDragable
				// know which panel to act on.
				spraypanel=col.transform.parent.parent.gameObject;
				
				
				//increase the spray count
				spraycount++;
			}
			
		}
		
		
		
		//Clean the germs and smoke from the tongue clean
		if(gameObject.name=="tongue_dirst" && col.tag.Equals("tonguecleancollider"))
		{
			
			
			
			// Each trigger entry lowers alpha by 0.1, so a fully opaque sprite needs about ten
			// strokes; the check stops further strokes once alpha reaches zero.
			if(transform.GetComponent<SpriteRenderer>().color.a>0)
			{
				Color c=transform.GetComponent<SpriteRenderer>().color;
				transform.GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,c.a-0.1f);
				col.transform.parent.Find("tonguecleanparticle").GetComponent<ParticleSystem>().enableEmission=true;
				
				
				//remove the gum dirt
				if(transform.GetComponent<SpriteRenderer>().color.a<=0)
				{
					//spply the star particle
					Instantiate(starparticle,transform.position,Quaternion.identity);
					
					//ShowNextTool
					GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
					//change the sprite of the current tool icon
					GameObject.Find("tools").transform.Find("tongue cleaner_panel").GetComponent<Staranimation>().enabled=true;
				}
				// Sound plays only while the cleaner touches the tongue; OnTriggerExit2D sets the
				// volume back to 0.
				GetComponent<AudioSource>().volume=1;
			}
			
			
			
		}
		
		//Clean the yellow date with the toothbrush
		if(gameObject.tag=="yellowdirt" && col.tag.Equals("toothbrushedge"))
		{
			if(GetComponent<SpriteRenderer>().color.a>0)
			{
				Color c=transform.GetComponent<SpriteRenderer>().color;
				GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,c.a-0.1f);
				transform.Find("brushparticle").GetComponent<ParticleSystem>().enableEmission=true;
				
				
				//get the teeth dirt..
				if(GetComponent<SpriteRenderer>().color.a<=0)
				{
					//spply the star particle
					Instantiate(starparticle,transform.position,Quaternion.identity);
					// Only counted when alpha first drops to zero, because the alpha check above
					// blocks later strokes on the same patch.
					teethdirtcount++;
					
					
					///here we cannot destroy the toothdirt object..because we cannot collider object by tag.
					//show the next tool if 6 are cleaned..it means all gum dirt are removed
					if(teethdirtcount>=6)
					{
						// Reset so a replayed game starts counting from zero again.
						teethdirtcount=0;
						GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
						GameObject.Find("tools").transform.Find("toothbrush_minigame_panel").GetComponent<Staranimation>().enabled=true;
					}
				}
			}
		}
		
		
		//Remove the gum dirt using drillmachinechne
		if(gameObject.name=="gum dirt" && col.gameObject.tag=="drillmachineedge")
		{
			//change flag to true
			flagdrill=true;
			
			//activiate the partical system
			if(GetComponent<SpriteRenderer>().color.a>0)
			{
				transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=true;
			}
		}
		
		
	}
	void OnTriggerExit2D(Collider2D col)
	{
		//Clean the germs and smoke from the tongue clean
		if(gameObject.name=="tongue_dirst"  && col.tag.Equals("tonguecleancollider"))
		{
			col.transform.parent.Find("tonguecleanparticle").GetComponent<ParticleSystem>().enableEmission=false;
			
			//set the sound source volume
			GetComponent<AudioSource>().volume=0;
			
			
		}
		
		if(gameObject.tag=="yellowdirt" && col.gameObject.tag.Equals("toothbrushedge"))
		{
			transform.Find("brushparticle").GetComponent<ParticleSystem>().enableEmission=false;
		}
		if(gameObject.name=="gum dirt" && col.gameObject.tag=="drillmachineedge")
		{
			flagdrill=false;
			
			//activiate the partical system
			transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=false;
		}
	}
	void SprayParticle()
	{
		//play the sound
		GetComponent<AudioSource>().Play();
		
		
		//spply the spray effect..and reduce smoke level
		GameObject go=spraypanel.transform.GetChild(0).transform.Find("sprayparticle").gameObject;
		go.GetComponent<ParticleSystem>().enableEmission=true;
		
		// The spray runs for 0.5 seconds before StopParticle turns it off and sends the panel
		// back.
		Invoke("StopParticle",0.5f);
		
		//reduce the smoke level
		transform.parent.transform.DOScale(transform.parent.transform.localScale.x-0.1f,0.5f);
	}
	void StopParticle()
	{
		//stop the spray effect
		GameObject go=spraypanel.transform.GetChild(0).transform.Find("sprayparticle").gameObject;
		go.GetComponent<ParticleSystem>().enableEmission=false;
		
		
		//move the spray panel back to startpoint
		spraypanel.transform.DOLocalMove(startpoint,0.5f).SetDelay(0.25f).OnComplete(MakeSprayDragable);
		spraypanel.transform.localRotation=Quaternion.identity;
		
		
		//stop the sound effect
		GetComponent<AudioSource>().Stop();
	}
	void MakeSprayDragable()
	{
		
		//add dragscript
		spraypanel.AddComponent<BoxCollider2D>();
		spraypanel.AddComponent<DragScript>();
		//change back the spray front image 
		spraypanel.GetComponent<SpriteRenderer>().enabled=true;
		spraypanel.transform.Find("mouth freshener spray").GetComponent<SpriteRenderer>().enabled=false;
		
		// Logs the remaining smoke scale on each return.
		print(transform.parent.transform.localScale.x);
		
		
		//show the next tool if spry count is greate then 2
		if(spraycount>=3)
		{
			//reset the spraycount
			spraycount=0;
			
			//spply the star particle
			Instantiate(starparticle,transform.position,Quaternion.identity);
			
			//ShowNextTool
			GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
			//change the sprite of the current tool icon
			GameObject.Find("tools").transform.Find("mouth freshener spray_panel").GetComponent<Staranimation>().enabled=true;
		}
	}
	
	void Update () {
		
		//remove the drill dirts
		if(flagdrill)
		{
			Color c=GetComponent<SpriteRenderer>().color;
			if(c.a>0)
			{
				// Fades at 0.333 alpha per second, so a fully opaque patch needs about 3 seconds
				// of drilling.
				GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,c.a-Time.deltaTime*0.333f);
				
				//change even rotating image
				Color ct=transform.Find("arrow").GetComponent<SpriteRenderer>().color;
				// Keeps the arrow's colour and copies the dirt's alpha from before this frame's
				// fade, so the arrow trails one frame behind.
				transform.Find("arrow").GetComponent<SpriteRenderer>().color=new Color(ct.r,ct.g,ct.b,c.a);	
				
				if(GetComponent<SpriteRenderer>().color.a<=0)
				{
					//activiate the partical system
					transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=false;
					
					//spply the star particle
					Instantiate(starparticle,transform.position,Quaternion.identity);
					
					//just increase the gum dirt count
					//chage the sprite of the gum dirt button..and remove all the restrictions
					
					gumdirtcount++;
					//show the next tool if 5 are cleaned..it means all gum dirt are removed
					if(gumdirtcount>=5)
					{
						gumdirtcount=0;
						//ShowNextTool
						
						GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
						//change the sprite of the current tool icon
						GameObject.Find("tools").transform.Find("gum cleaner_panel").GetComponent<Staranimation>().enabled=true;
					}
				}
			}
			
		}
	}
}
