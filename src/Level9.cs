/*
 * One script is attached to many objects in a dental minigame, and each Unity callback branches on
 * the object's name to play its part. Static counters are shared by every instance and persist
 * across scene loads: two broken-tooth removals, three picker-to-tray deliveries and four grid
 * fixes each trigger a task-complete message and enable the next tool's Staranimation.
 * Tooth-in-mouth and tray instances hand off the picked tooth through traytoothtag, and the tray
 * needs that tag set first. Loaddefaultvalues must reset these counters before the level is
 * replayed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Level9 : MonoBehaviour {
	
	public	GameObject teethbrokentop;
	public	GameObject teethbrokenbottom;
	public	GameObject teethremovertop;
	public	GameObject teethremoverbottom;
	public	GameObject teethremoverpanel;
	/// <summary>
	/// Counts large-remover teeth that have fallen; EnableTeethFixTool resets it to 0 when it
	/// reaches 2.
	/// </summary>
	static int teethremovedcount;
	/// <summary>
	/// This is per instance, so the top and bottom removers count their taps separately.
	/// </summary>
	int tapcount;
	public	GameObject teethfixtoolpanel;
	public	GameObject teethpluckerpanel;
	public	AudioSource btnclickSound;
	/// <summary>
	/// -1 means no tooth is held; 1 to 3 names the mouth tooth last picked, and that value minus
	/// one indexes ToothArr.
	/// </summary>
	static int traytoothtag = -1;
	public GameObject brokentootharrow;
	public GameObject mouthwater;
	public GameObject nexttool;
	public GameObject tray;
	public List<GameObject> ToothArr; 
	/// <summary>
	/// Counts teeth placed on the tray; it resets to 0 at 3.
	/// </summary>
	static int toothremovedcount;
	/// <summary>
	/// Set when the pipe snaps into the mouth and read later by ShowNextTool on the same instance.
	/// </summary>
	GameObject waterpipe;
	/// <summary>
	/// Set only on a tap of a locked grid tooth while an ad is ready; OnVideoCompleted reads it.
	/// </summary>
	GameObject lockselected;
	public GameObject StarParticle;
	/// <summary>
	/// Counts grid teeth applied to the selected tooth; it resets to 0 at 4.
	/// </summary>
	static int teethfixedcount;
	
    void Start()
	{		
		// A fixed width-to-height ratio of 2:3.
		Camera.main.aspect = 0.6666667f;;
		AddMap.flaginterstitial=true;
		Removelocksandbanner();
	}

	
	
	/// <summary>
	/// This is static so the level-complete dialog can call it without an instance; without it,
	/// counters carry over into the next play.
	/// </summary>
	public static void Loaddefaultvalues()
	{
	teethremovedcount = 0;
	traytoothtag = -1;
	toothremovedcount = 0;
	teethfixedcount = 0;
	}

	void Removelocksandbanner()
	{
		// The banner background is hidden only when removeads is stored as 1, and shown otherwise.
		if(PlayerPrefs.GetInt("removeads")==1)
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled = true;
		}

		// Only objects named gridtooth1 to gridtooth6 match; for them the lock sprite is hidden
		// once ads are removed.
		for(int i=1;i<=6;i++)
		{
			string teethurcount = "gridtooth"+i;
			if(gameObject.name.Equals(teethurcount))
				if(gameObject.transform.Find("lock").GetComponent<SpriteRenderer>().enabled && PlayerPrefs.GetInt("removeads")==1)
				gameObject.transform.Find("lock").GetComponent<SpriteRenderer>().enabled = false;
		}

	}
	
    void OnMouseDown()
	{
		if(gameObject.name == "teeth remover_large")
		{
			gameObject.GetComponent<AudioSource>().Play();
			// The collider stays off until PluckRotationCompleted re-enables it, so taps during a
			// shake are not counted.
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			tapcount++;
			// The first three taps each shake the remover; PluckRotationCompleted sees tapcount 3
			// after the third shake and removes the tooth.
			if(tapcount<=3)
			{
			DG.Tweening.Sequence sequence = DOTween.Sequence();
			// Five 0.25 s rotations wobble ±5 degrees and end at 0, 1.25 s in all.
			sequence.Append(transform.DORotate(new Vector3(0, 0, 5), 0.25f)).Append(transform.DORotate(new Vector3 (0,0,-5),0.25f)).Append(transform.DORotate(new Vector3(0,0,5),0.25f)).Append(transform.DORotate(new Vector3 (0,0,-5),0.25f)).Append(transform.DORotate(new Vector3 (0,0,0),0.25f)).OnComplete(PluckRotationCompleted);
			}
			else 
			tapcount = 0;
		}
		
		if(gameObject.name == "teeth remover_largebot")
		{
			gameObject.GetComponent<AudioSource>().Play();
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			tapcount++;
			if(tapcount<=3)
			{
				DG.Tweening.Sequence sequence = DOTween.Sequence();
				sequence.Append(transform.DORotate(new Vector3(0, 0, 5), 0.25f)).Append(transform.DORotate(new Vector3 (0,0,-5),0.25f)).Append(transform.DORotate(new Vector3(0,0,5),0.25f)).Append(transform.DORotate(new Vector3 (0,0,-5),0.25f)).Append(transform.DORotate(new Vector3 (0,0,0),0.25f)).OnComplete(PluckRotationCompleted);
			}
			else 
				tapcount = 0;
		}

		// Grid tooth buttons: an unlocked one applies its sprite, and a locked one offers a
		// rewarded ad.
		for(int i=1;i<=6;i++)
		{
			string teethurcount = "gridtooth"+i;
			if(gameObject.name.Equals(teethurcount))
			{
				if(!(gameObject.transform.Find("lock").GetComponent<SpriteRenderer>().enabled ))
				{
					DragScript.toothSelected.GetComponent<AudioSource>().Play();
					DragScript.toothSelected.GetComponent<SpriteRenderer>().enabled = true;
					// The grid tooth's sprite replaces the sprite on the tooth the player
					// selected.
					DragScript.toothSelected.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
					// Hides the selection panel that holds the grid teeth.
					gameObject.transform.parent.gameObject.SetActive(false);
					teethfixedcount++;
					// The fourth fix completes the task, and the counter restarts at 0.
					if(teethfixedcount>=4)
					{
					teethfixedcount = 0;
					GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
					GameObject.Find("tools").transform.Find("tooth fixing tool_panel").GetComponent<Staranimation>().enabled = true;
					}
				}
				else 
				{
					if(AppLovin.IsIncentInterstitialReady())
					{
					AppLovin.ShowRewardedInterstitial();
					GameObject obj = GameObject.Find("AppLovinListner");
					
					// Hands this grid tooth to the ad listener object.
					obj.GetComponent<AppLovinEventListner>().objselected = this.gameObject;
					lockselected = gameObject.transform.Find("lock").gameObject;
					

					}
					else 
					{
						Debug.Log("No video ad available.......");
						MobileNativeMessage message = new MobileNativeMessage("KidsDentist","No Video Ad Available.Try Later.");
					}

				}
			}
		}
		// Close button: re-enables the selected tooth's collider so it can be tapped again, and
		// closes the panel without counting a fix.
		if(gameObject.name.Equals("teethselbgclose_btn"))
		{
		   btnclickSound.Play();
			DragScript.toothSelected.GetComponent<BoxCollider2D>().enabled = true;
			gameObject.transform.parent.gameObject.SetActive(false);

		}
		
		
	}

	void OnTriggerExit2D(Collider2D col)
	{}

    
    void OnTriggerEnter2D(Collider2D col)
	{
		// Dropping the remover panel on the top broken tooth hides that tooth and shows the large
		// remover. It also hides the panel, moves it to (0.55, -3.74) and sets sorting order 11.
		if(gameObject.name == "broken tooth_top" && col.gameObject.name == "teeth remover_panel")
		{
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<SpriteRenderer>().enabled=false;
			teethremovertop.SetActive(true);					
			col.gameObject.SetActive(false);
			col.transform.position = new Vector2(0.55f, -3.74f);
			col.GetComponent<SpriteRenderer>().sortingOrder = 11;
			Color c = brokentootharrow.GetComponent<SpriteRenderer>().color;
			// Alpha 0 hides the arrow but keeps its RGB.
			brokentootharrow.GetComponent<SpriteRenderer>().color = new Color(c.r,c.g,c.b,0);
		}
		
		if(gameObject.name == "broken tooth_bot" && col.gameObject.name == "teeth remover_panel")
		{
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<SpriteRenderer>().enabled=false;
			teethremoverbottom.SetActive(true);			
			col.gameObject.SetActive(false);
			col.transform.position = new Vector2(0.55f, -3.74f);
			col.GetComponent<SpriteRenderer>().sortingOrder = 11;
			Color c = brokentootharrow.GetComponent<SpriteRenderer>().color;
			brokentootharrow.GetComponent<SpriteRenderer>().color = new Color(c.r,c.g,c.b,0);
		}

		// The pipe's edge child carries the tag, so its parent is the pipe itself.
		if(gameObject.name == "teeth_for mouth water pipe" && col.gameObject.tag == "mouthsuckeredge")
		{
			GameObject mouthsuckerpipeobj =  col.transform.parent.gameObject;
			mouthsuckerpipeobj.GetComponent<SpriteRenderer>().sortingOrder = 10;
			// Removing drag and collider pins the pipe at (-1.95, -0.95); removing this object's
			// collider stops further triggers.
			Destroy(mouthsuckerpipeobj.GetComponent<DragScript>());
			Destroy(mouthsuckerpipeobj.GetComponent<BoxCollider2D>());
			Destroy(gameObject.GetComponent<BoxCollider2D>());
			GetComponent<SpriteRenderer>().enabled=true;  			
			mouthsuckerpipeobj.gameObject.transform.position = new Vector2(-1.95f,-0.95f);
			waterpipe = mouthsuckerpipeobj;

			// The water shrinks linearly to scale 0 over 2 s, then ShowNextTool runs.
			mouthwater.transform.DOScale(0,2).SetEase(Ease.Linear).OnComplete(ShowNextTool);
			GetComponent<AudioSource>().Play();

			Color c = transform.Find("arrow").GetComponent<SpriteRenderer>().color;
			transform.Find("arrow").GetComponent<SpriteRenderer>().color = new Color(c.r,c.g,c.b,0);
		}
		
		// && binds tighter than ||, so each line pairs one tooth name with the pickertooth tag.
		if(gameObject.name == "broken tooth_in mouth_1" && col.gameObject.tag.Equals("pickertooth") || 
		   gameObject.name == "broken tooth_in mouth_2" && col.gameObject.tag.Equals("pickertooth") || 
		   gameObject.name == "broken tooth_in mouth_3" && col.gameObject.tag.Equals("pickertooth"))
		{
			// The picker's parent sprite must be visible before it can grab a tooth.
			if(col.gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled)
			{
				Color c = transform.Find("arrow").GetComponent<SpriteRenderer>().color;
				transform.Find("arrow").GetComponent<SpriteRenderer>().color = new Color(c.r,c.g,c.b,0);

				gameObject.GetComponent<BoxCollider2D>().enabled = false;
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				// Swapping picker A for picker B shows the picker holding a tooth.
				col.transform.parent.parent.transform.Find("broken teeth picker_A").GetComponent<SpriteRenderer>().enabled=false;
				col.transform.parent.parent.transform.Find("broken teeth picker_B").GetComponent<SpriteRenderer>().enabled=true;
				print(col.transform.parent.gameObject.name);
				// The tray slides to (-2.6, -1.83) over 1 s to receive the tooth.
				tray.transform.DOMove(new Vector3(-2.6f,-1.83f,0),1).SetEase(Ease.Linear);
				if(gameObject.name.Equals("broken tooth_in mouth_1"))
					traytoothtag = 1;
				if(gameObject.name.Equals("broken tooth_in mouth_2"))
					traytoothtag = 2;
				if(gameObject.name.Equals("broken tooth_in mouth_3"))
					traytoothtag = 3;

				GetComponent<AudioSource>().Play();
			}				
		}
		
		if(gameObject.name == "tray2" && col.gameObject.tag.Equals("pickertooth"))
		{
			GameObject pickerBObj = col.transform.parent.parent.transform.Find("broken teeth picker_B").gameObject;
			
			// Only a picker currently showing B (holding a tooth) can drop on the tray.
			if(pickerBObj.GetComponent<SpriteRenderer>().enabled)
			{
				col.transform.parent.parent.transform.Find("broken teeth picker_A").GetComponent<SpriteRenderer>().enabled=true;
				col.transform.parent.parent.transform.Find("broken teeth picker_B").GetComponent<SpriteRenderer>().enabled=false;

				// For example, tag 1 spawns ToothArr[0]. Each branch resets the tag to -1, so at
				// most one branch runs per drop.
				if(traytoothtag == 1)
				{
				GameObject traytooth =	Instantiate(ToothArr[traytoothtag-1]);
					traytooth.transform.position = col.transform.position;
					// Parenting to the tray makes the tooth move with the tray as it slides to x
					// -6.
					traytooth.transform.parent = gameObject.transform;
					traytoothtag = -1;
					transform.DOMove(new Vector3(-6f,-1.83f,0),1).SetEase(Ease.Linear);
					
				}
				if(traytoothtag == 3)
				{
					GameObject traytooth = Instantiate(ToothArr[traytoothtag-1]);
					traytooth.transform.position = col.transform.position;
					traytooth.transform.parent = gameObject.transform;
					transform.DOMove(new Vector3(-6f,-1.83f,0),1).SetEase(Ease.Linear);
					traytoothtag = -1;
				}
				if(traytoothtag == 2)
				{
					GameObject traytooth = Instantiate(ToothArr[traytoothtag-1]);
					traytooth.transform.position = col.transform.position;
					traytooth.transform.parent = gameObject.transform;
					transform.DOMove(new Vector3(-6f,-1.83f,0),1).SetEase(Ease.Linear);
					traytoothtag = -1;
				}
				toothremovedcount++;
				// The third delivery completes the picker task and restarts the count at 0.
				if(toothremovedcount>=3)
				{
					toothremovedcount = 0;
					print("tooth plucker tool completed ");
					GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
					GameObject gobj  = GameObject.Find("tools").transform.Find("broken teeth picker_tool").gameObject;
					gobj.GetComponent<Staranimation>().enabled = true;
					
				}				
				GetComponent<AudioSource>().Play();			
			}
		}
	}

	/// <summary>
	/// Runs when the water tween ends. It stops the suction sound from the pipe's arrival, then
	/// re-adds the drag script and collider at (-2.52, -3.15) with a matching startpoint so the
	/// pipe can be dragged again.
	/// </summary>
	void ShowNextTool()
	{
		GetComponent<AudioSource>().Stop();
		GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
		waterpipe.transform.position = new Vector2(-2.52f,-3.15f);
		waterpipe.AddComponent<DragScript>();
		waterpipe.AddComponent<BoxCollider2D>();
		waterpipe.GetComponent<DragScript>().startpoint = new Vector2(-2.52f,-3.15f);			
		waterpipe.GetComponent<Staranimation>().enabled=true;
	}

	/// <summary>
	/// Runs at the end of each shake. It re-enables the tap collider; on the third shake it hides
	/// the remover and animates the broken tooth 7 units down in local Y over 3 s.
	/// </summary>
	void PluckRotationCompleted()
	{
		if(gameObject.name == "teeth remover_largebot")
		{
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
			if(tapcount>2)
			{
				gameObject.SetActive(false);
				teethbrokenbottom.transform.DOLocalMoveY(-7,3);
				teethbrokenbottom.GetComponent<Animator>().enabled=true;			
				teethbrokenbottom.GetComponent<SpriteRenderer>().enabled=true;
				teethbrokenbottom.GetComponent<AudioSource>().Play();
				teethremoverpanel.SetActive(true);	
				EnableTeethFixTool();		
				
			}
		}
		
		if(gameObject.name == "teeth remover_large")
		{
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
			if(tapcount>2)
			{
				gameObject.SetActive(false);
				teethbrokentop.transform.DOLocalMoveY(-7,3);
				teethbrokentop.GetComponent<Animator>().enabled=true;
				teethbrokentop.GetComponent<SpriteRenderer>().enabled=true;
				teethbrokentop.GetComponent<AudioSource>().Play();
				teethremoverpanel.SetActive(true);
				EnableTeethFixTool();			
			}
		}
	}
	/// <summary>
	/// Top and bottom each call this once, so the second call completes the task. It then makes the
	/// fix tool tappable, animated and fully opaque white.
	/// </summary>
	void EnableTeethFixTool()
	{
		teethremovedcount ++;
		if(teethremovedcount >=2)
		{
			teethremovedcount=0;			
			GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
			teethfixtoolpanel.GetComponent<BoxCollider2D>().enabled = true;
			teethfixtoolpanel.GetComponent<Animator>().enabled = true;
			teethfixtoolpanel.GetComponent<SpriteRenderer>().color = Color.white;
			GameObject.Find("tools").transform.Find("teeth remover_panel").GetComponent<Staranimation>().enabled = true;
		}
	}

	/// <summary>
	/// Hides the lock of the grid tooth recorded in lockselected and spawns StarParticle at its
	/// position.
	/// </summary>
	void OnVideoCompleted()	
	{
		Debug.Log("user watched the full rewarded video.");
		lockselected.GetComponent<SpriteRenderer>().enabled = false;
		Instantiate(StarParticle,lockselected.transform.position,Quaternion.identity);

	}

}
