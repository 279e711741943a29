/*
 * Runs several dental tasks from one trigger script whose branch is chosen by the name of the
 * object it sits on: candy pieces knocked off by the plucker, a tongue bar filled by the
 * magnifying glass, bottom teeth brushed clean, and decayed areas drilled away. The counters are
 * static, so every instance shares them and they keep their values until Loaddefaultvalues clears
 * them. When a task's count is reached, TaskCompleted is sent to taskcompleteparticle and the
 * Staranimation on the matching tool panel is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class Level2 : MonoBehaviour 
{
	public GameObject barfill;
	private bool flagfillbar;
	public GameObject germminigame;
	public static int candiescount=0;
	private static int toothbrushcount=0;
	public GameObject starparticle;
	/// <summary>
	/// This is per instance and stops germminigame from being activated more than once by this
	/// object.
	/// </summary>
	private bool flagstartminigame=true;
	/// <summary>
	/// Trigger enter and exit set this flag, and Update reads it to fade the decayed area while the
	/// drill stays in contact.
	/// </summary>
	public  bool flagdrill;
	private static int decayedteethfixedcount=0;
	void Start ()
	{
		// 0.6666667 forces a 2:3 aspect ratio on the main camera.
		Camera.main.aspect=0.6666667f;	
		// A stored removeads value of 1 hides the banner background; any other value, including
		// the missing default 0, shows it.
		if(PlayerPrefs.GetInt ("removeads") == 1)
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled=false;
		}
		else
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled=true;
		}
	}
	/// <summary>
	/// Clears the shared static counters so that a fresh run of the level counts from zero.
	/// </summary>
	public static void Loaddefaultvalues()
	{
		toothbrushcount=0;
		candiescount=0;
		decayedteethfixedcount=0;
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// The loop tests the names candy piece_1 to candy piece_7. An object has one name, so the
		// body runs at most once per contact.
		for(int i=1;i<=7;i++)
		{
			if(gameObject.name=="candy piece_"+i && col.gameObject.tag=="candypluckeredge")
			{
				// Removing the BoxCollider2D stops further trigger events, so each piece is
				// counted once.
				Destroy(GetComponent<BoxCollider2D>());
				GetComponent<AudioSource>().Play();
				// The piece spins endlessly at a linear rate of one full turn every 0.3 seconds.
				transform.DOLocalRotate(new Vector3(0,0,359),0.3f,RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
				Vector2 piecepos=transform.position;
				// The integer Random.Range excludes its upper bound, so the jump power is 3, 4 or
				// 5.
				int jumpPower = Random.Range(3,6);
				// The piece makes one jump lasting 1 second and lands 1 unit left of and 5 units
				// below where it started.
				transform.DOLocalJump(new Vector3(piecepos.x-1f,piecepos.y-5f,0),jumpPower,1,1).SetEase(Ease.Linear);
				candiescount++;
				// The seventh piece completes the task, and the counter goes back to 0 for the
				// next round.
				if(candiescount>=7)
				{
					candiescount=0;
					GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
					GameObject.Find("tools").transform.Find("candy cleaning tool_panel").GetComponent<Staranimation>().enabled=true;
				}

				Color arrowColor = transform.Find("arrow").GetComponent<SpriteRenderer>().color;
				transform.Find("arrow").GetComponent<SpriteRenderer>().color = new Color(arrowColor.r,arrowColor.g,arrowColor.b,0f);
	
			}
		}

		if(gameObject.name=="tonguecollider" && col.gameObject.tag=="magnifyingglass")
		{
			// The bar starts filling only if it is not already full.
			if(barfill.transform.localScale.y<1f)
			{
				flagfillbar=true;

			}
		}
		if(gameObject.name=="dirty tooth_bottom" && col.gameObject.tag=="toothbrushedge")
		{
			// Each brush contact lowers the tooth's alpha by 0.2, so a fully opaque tooth needs
			// about five contacts. Later contacts are ignored once the alpha reaches zero.
			if(GetComponent<SpriteRenderer>().color.a>0f)
			{
				Color toothColor=GetComponent<SpriteRenderer>().color;
				GetComponent<SpriteRenderer>().color=new Color(toothColor.r,toothColor.g,toothColor.b,toothColor.a -0.2f);
				transform.Find("brushparticle").GetComponent<ParticleSystem>().enableEmission=true;

				Color arrowColor = transform.Find("arrow").GetComponent<SpriteRenderer>().color;
				// The arrow takes the tooth's colour but its own alpha reduced by 0.2, so it fades
				// along with the tooth.
				transform.Find("arrow").GetComponent<SpriteRenderer>().color=new Color(toothColor.r,toothColor.g,toothColor.b,arrowColor.a -0.2f);
				if(GetComponent<SpriteRenderer>().color.a <=0f)
				{
					Instantiate(starparticle,transform.position,Quaternion.identity);
					toothbrushcount++;
					// Three cleaned teeth complete the brushing task.
					if(toothbrushcount>=3)
					{
					toothbrushcount =0;
						GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
						
						GameObject.Find("tools").transform.Find("toothbrush_panel").GetComponent<Staranimation>().enabled=true;
					}

				}


			}
		}
		if(gameObject.name=="tooth decayed area" && col.gameObject.tag=="drillmachineedge")
		{
			// The flag is set even on an area that is already cleared. Update then does nothing
			// for that area because its alpha is no longer above zero.
			flagdrill=true;
			if(GetComponent<SpriteRenderer>().color.a>0f)
			{
			transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=true;
		}


		}
		
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(gameObject.name=="tonguecollider" && col.gameObject.tag=="magnifyingglass")
		{
			flagfillbar=false;
			// Leaving before the bar is full resets its y scale to 0, so filling starts over on
			// the next contact.
			if(barfill.transform.localScale.y<1f)
			{
				barfill.transform.localScale=new Vector3(1f,0,1f);
				
			}
		}
		if(gameObject.name=="dirty tooth_bottom" && col.gameObject.tag=="toothbrushedge")
		{
			transform.Find("brushparticle").GetComponent<ParticleSystem>().enableEmission=false;
		}
		if(gameObject.name=="tooth decayed area" && col.gameObject.tag=="drillmachineedge")
		{
			flagdrill=false;
			transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=false;
		}
	}
	void Update ()
	{
		if(flagfillbar==true)
		{
			if(barfill.transform.localScale.y<1f)
			{
			// At 0.333 per second, the bar fills from 0 to 1 in about 3 seconds of unbroken
			// contact.
			barfill.transform.localScale+=new Vector3(0,Time.deltaTime *0.333f,0);
				if(barfill.transform.localScale.y>=1f)
				{
					if(flagstartminigame==true)
					{
						flagstartminigame=false;
						germminigame.SetActive(true);
					}
				}
			}
		}
		if(flagdrill==true)
		{
			Color toothColor = GetComponent<SpriteRenderer>().color;
			if(toothColor.a >0f)
			{
				// The same 0.333 rate clears a fully opaque decayed area in about 3 seconds of
				// drilling.
				GetComponent<SpriteRenderer>().color = new Color(toothColor.r,toothColor.g,toothColor.b,toothColor.a -Time.deltaTime *0.333f);

				
				Color arrowColor = transform.Find("arrow").GetComponent<SpriteRenderer>().color;
				// The arrow follows the tooth alpha read before this frame's decrease, so it lags
				// the tooth by one frame.
				transform.Find("arrow").GetComponent<SpriteRenderer>().color = new Color(toothColor.r,toothColor.g,toothColor.b,toothColor.a);
				// This block runs once per area, because on the next frame an alpha of zero or
				// below skips the outer check.
				if(GetComponent<SpriteRenderer>().color.a <=0f)
				{
					transform.Find("piecesparticle").GetComponent<ParticleSystem>().enableEmission=false;
					Instantiate(starparticle,transform.position,Quaternion.identity);
					decayedteethfixedcount++;
					// Three cleared decayed areas complete the drilling task.
					if(decayedteethfixedcount>=3)
					{
						decayedteethfixedcount =0;
						GameObject.Find("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
						
						GameObject.Find("tools").transform.Find("decayed teeth fixer_panel").GetComponent<Staranimation>().enabled=true;
					}
					
				}

			}
		}
	}
}
