using UnityEngine;
using DG.Tweening;

public class Level4 : MonoBehaviour {
	
	public GameObject starparticle;
	
	bool flagdrill;
	GameObject waterpipe;
	public GameObject mouthwater;
	static int gumdirtcount=0;
	static int teethfixedcount=0;

	public AudioSource btnclickSound;


	public GameObject xraypanel,xraywindow,xrayminigame;
	public Sprite WhiteToothSprite;
	
	// Use this for initialization
	void Start () {
		//fixed the camera size
		Camera.main.aspect=2.0f/3.0f;
		
		//remove the locks
		Removelocksandbanner();
	}
	//Use this function to reload the game 
	public static void Loaddefaultvalues()
	{
		gumdirtcount=0;
		teethfixedcount=0;
	}
	void Removelocksandbanner()
	{
		if(PlayerPrefs.GetInt("removeads")==1)
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled=false;
			
		}
		else
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled=true;
		}
		
		// Only objects named gridtooth1 to gridtooth6 carry a lock; ad removal unlocks them at
		// start.
		for(int i=1;i<=6;i++)
		{
			string teethname="gridtooth"+i;
			
			if(gameObject.name.Equals(teethname) &&  gameObject.transform.Find("lock").GetComponent<SpriteRenderer>().enabled==true)
			{
				if(PlayerPrefs.GetInt("removeads")==1)
				{
					gameObject.transform.Find("lock").GetComponent<SpriteRenderer>().enabled=false;
				}
			}
		}
	}
	
	void OnMouseDown()
	{
		
		//remove the locks
		for(int i=1;i<=6;i++)
		{
			string teethname="gridtooth"+i;
			
			if(gameObject.name.Equals(teethname))
			{
				if(gameObject.transform.Find("lock").GetComponent<SpriteRenderer>().enabled==false)
				{
					// DragScript.toothSelected must be set before the grid is opened, or this
					// throws.
					DragScript.toothSelected.GetComponent<AudioSource>().Play();
					
					DragScript.toothSelected.GetComponent<SpriteRenderer>().enabled=true;;
					
					DragScript.toothSelected.GetComponent<SpriteRenderer>().sprite=GetComponent<SpriteRenderer>().sprite;
					
					gameObject.transform.parent.gameObject.SetActive(false);
					
					
					//here the number of teeth fixed is not reseting even when the game starts again...so i used a static variable
					//increase the teethfixedcoutn
					teethfixedcount++;
					
					//show the next tool if 2 teeth are fixed
					if(teethfixedcount>=2)
					{
						teethfixedcount=0;
						//ShowNextTool
						GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
						//change the sprite of the current tool icon
						GameObject.Find("tools").transform.Find("tooth fixing tool_panel").GetComponent<Staranimation>().enabled=true;
					}
				}
				else
				{
					//preather sorry/Close ad
					if(AppLovin.IsIncentInterstitialReady())
					{
						AppLovin.ShowRewardedInterstitial();
						
						//make the refference to the finstance of appllovin event listner
						GameObject appLoadListner=GameObject.Find("AppLovinListner");
						// The listener keeps this tooth so the reward can be sent back to it once
						// the video ends.
						appLoadListner.GetComponent<AppLovinEventListner>().objselected=gameObject;
						
						// Stored on this instance only; OnVideoCompleted reads it, so the reward
						// must reach the same tooth that was touched.
						lockselected=gameObject.transform.Find("lock").gameObject;
						
						
					}
					else
					{
						Debug.Log("No video ad available.......");
						
						MobileNativeMessage message=new MobileNativeMessage("KidsDentist","No Video Ad Available.Try Later.");
						
						
					}
				}
			}
		}
		
		
		//play the sound btn click
		if(gameObject.name.Equals("teethselbgclose_btn"))
		{
			btnclickSound.Play();
			
			// Re-enables the selected tooth's collider so it can be picked again once the grid is
			// closed.
			DragScript.toothSelected.GetComponent<BoxCollider2D>().enabled=true;
			
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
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
		
		//drop water using mouthsucker
		if(gameObject.name=="teeth_for mouth water pipe" && col.gameObject.tag=="mouthsuckeredge")
		{
			
			GameObject go=col.transform.parent.gameObject;
			
			//set the sortingorder of the colliding objecet to 10 i.e set it top of the teeth..to avoid the toldel back to the pipe.
			go.GetComponent<SpriteRenderer>().sortingOrder=10;
			
			// The pipe locks in place while water drains; ShowNextTool adds the drag script and
			// collider back.
			Destroy(go.GetComponent<DragScript>());
			Destroy(go.GetComponent<BoxCollider2D>());
			// Removing this collider stops a second pipe contact from starting the drain again.
			Destroy(gameObject.GetComponent<BoxCollider2D>());
			
			GetComponent<SpriteRenderer>().enabled=true;
			
			
			go.gameObject.transform.position=new Vector2(-1.95f,-0.95f);
			
			waterpipe=go;
			
			//drop down teeth
			mouthwater.transform.DOScale(0,2.0f).SetEase(Ease.Linear).OnComplete(ShowNextTool);
			
			//Play the sound..
			GetComponent<AudioSource>().Play();
			
			//remove the attribute scale
			Color c=transform.Find("arrow").GetComponent<SpriteRenderer>().color;
			transform.Find("arrow").GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,0);
		}
		
		
		
		//if broken tooth collide with Xray.
		if(transform.tag=="brokentooth" && col.gameObject.tag=="brokentooth")
		{
			// Removing the collider makes this contact fire only once.
			Destroy(col.GetComponent<BoxCollider2D>());
			
			
			//set the position of the XrayPanel
			Destroy(xraypanel.GetComponent<DragScript>());
			Destroy(xraypanel.GetComponent<BoxCollider2D>());
			xraypanel.transform.localPosition=new Vector2(-1.3f,0.75f);
			
			
			//change the position of the xray window
			xraywindow.transform.localPosition=new Vector2(-1.3f,0.75f);
			
			
			//move the xray panel to the center of the screen..with the delay for 1 second
			xrayminigame.transform.DOMove(Vector3.zero,0.25f).SetDelay(1.0f);
			
			//remove the stop the scanning sound
			xraypanel.transform.Find("xraysound").GetComponent<AudioSource>().Stop();
			
			//Play you lost sound
			GetComponent<AudioSource>().Play();
			
			//Disable the colliders to disable the user to play againd and aging on the tool
			GameObject.Find("collidersmanager").gameObject.SendMessage("DisableColliders");
			
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		//change the flag to false
		if(gameObject.name=="gum dirt" && col.gameObject.name=="drillmachineedge")
		{
			flagdrill=false;
			
			//activiate the partical system
			transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		//remove the drill dirts
		if(flagdrill)
		{
			Color c=GetComponent<SpriteRenderer>().color;
			if(c.a>0)
			{
				GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,c.a-Time.deltaTime*0.333f);
				Color ct=transform.Find("arrow").GetComponent<SpriteRenderer>().color;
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
					//show the next tool if 4 are cleaned..it means all gum dirt are removed
					if(gumdirtcount>=4)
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
	
	
	
	void ShowNextTool()
	{
		//stop the sound
		GetComponent<AudioSource>().Stop();
		
		//Move the water intj the water pipe
		GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
		
		
		//reset the position of the waterpipe
		waterpipe.transform.position=new Vector2(-2.52f,-3.15f);
		// The startpoint is set again so the pipe snaps back to this resting spot after a drag.
		waterpipe.AddComponent<DragScript>();
		waterpipe.AddComponent<BoxCollider2D>();
		waterpipe.GetComponent<DragScript>().startpoint=new Vector2(-2.52f,-3.15f);
		
		//move the pipe somthing to the center..to search to the tool
		waterpipe.GetComponent<Staranimation>().enabled=true;
		
		
		
		
	}
	
	
	void ChangeTooth()
	{
		// A zero-delay Invoke runs ShowNewTooth on a later frame rather than inside this call.
		Invoke("ShowNewTooth",0.0f);
	}
	
	//change the sprite of the gooth 16
	void ShowNewTooth()
	{
		//change the sprite of the tooth
		GetComponent<SpriteRenderer>().sprite=WhiteToothSprite;
		
		//apply the star particle at the center
		Instantiate(starparticle,transform.position,Quaternion.identity);
		
		//set the position of the xrayWindow to center
		xraywindow.transform.localPosition=new Vector2(0,0.37f);
		
		//remove the spritemask
		xraywindow.GetComponent<SpriteMask>().enabled=false;
		
		//remove the circle sprite...for More water drop
		GameObject.Find("xray").transform.Find("teeth_skeleton").transform.Find("circle").GetComponent<SpriteRenderer>().enabled=false;
		
		
		//set the XrayPanel back to bottom of the sceene
		xraypanel.transform.localPosition=new Vector2(0.89f,-3.83f);
		xraypanel.GetComponent<SpriteRenderer>().enabled=true;
		xraypanel.AddComponent<BoxCollider2D>();
		xraypanel.AddComponent<DragScript>();
		
		//ShowNextTool
		GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
		//change the sprite of the current tool icon
		GameObject.Find("tools").transform.Find("tooth xray tool_panel").GetComponent<Staranimation>().enabled=true;
	}
	

	GameObject lockselected;


	/// <summary>
	/// Sent by the ad listener after a full rewarded video; it unlocks only the tooth saved in
	/// lockselected.
	/// </summary>
	void OnVideoCompleted()
	{
		Debug.Log ("user watched the full rewarded video.");
		
		
		//remove the corrospending locks
		
		lockselected.GetComponent<SpriteRenderer>().enabled=false;
		
		Instantiate(starparticle,lockselected.transform.position,Quaternion.identity);
		
	}
	
}
