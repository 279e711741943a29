/*
 * Moves a tray between two fixed points according to which sprite the plucker object shows, and
 * reacts when the plucker touches this insect. While the plucker shows pluckerIn, four named
 * insect colliders are on and the tray slides out. While it shows pluckerOut, they are off and the
 * tray slides in. A trigger contact with a plucker showing pluckerIn hurts the character, parks
 * this insect behind other sprites and switches the plucker to pluckerOut, which the next
 * PositionChange turns into the tray coming back in.
 */
using UnityEngine;

public class InsectScript : MonoBehaviour 
{
	public Sprite pluckerOut;
	public Sprite pluckerIn;
	public GameObject plucker;
	/// <summary>
	/// The two tray positions differ only in x, so the tray travels 2.1 units horizontally.
	/// </summary>
	private Vector3 trayPosOut=new Vector3(-5.21f, -1.64f,0f);
	private Vector3 trayPosIn=new Vector3(-3.11f, -1.64f,0f);
	/// <summary>
	/// This starts as Vector3.zero until the plucker shows one of the two known sprites.
	/// </summary>
	private Vector3 newPosition;
	public GameObject myTray;
	public GameObject FaceExpressionObject;
	public AudioSource ouchSound;
	void Start () 
	{
	
	}
	void Update()
	{
		PositionChange();
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		this.GetComponent<AudioSource>().Play();
		GameObject.Find("insect_Trary").GetComponent<Renderer>().sortingOrder =0;

		// This compares sprite references, so only a plucker currently showing pluckerIn hurts the
		// character.
		if(other.GetComponent<SpriteRenderer>().sprite==pluckerIn)
		{
			FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HURT,false);
			ouchSound.Play();
			GetComponent<Collider2D>().enabled=false;
			
			GetComponent<Renderer>().sortingOrder=-3;
			GetComponent<Renderer>().sortingLayerName="Default";
			gameObject.transform.position=new Vector3(3.92f	, -2f, 0f);
           other.GetComponent<SpriteRenderer>().sprite =pluckerOut;
		}
	}
	void PositionChange()
	{
		if(plucker!=null)
		{
			if(plucker.GetComponent<SpriteRenderer>().sprite== pluckerOut)
			{
				GameObject.Find("insect_").GetComponent<Collider2D>().enabled=false;
				GameObject.Find("insect_1").GetComponent<Collider2D>().enabled=false;
				GameObject.Find("insect_2").GetComponent<Collider2D>().enabled=false;
				GameObject.Find("insect_3").GetComponent<Collider2D>().enabled=false;
				newPosition = trayPosIn; 
				myTray.GetComponent<Collider2D>().enabled=true;
			}
			if(plucker.GetComponent<SpriteRenderer>().sprite== pluckerIn)
			{
				GameObject.Find("insect_").GetComponent<Collider2D>().enabled=true;
				GameObject.Find("insect_1").GetComponent<Collider2D>().enabled=true;
				GameObject.Find("insect_2").GetComponent<Collider2D>().enabled=true;
				GameObject.Find("insect_3").GetComponent<Collider2D>().enabled=true;
				newPosition = trayPosOut; 
				myTray.GetComponent<Collider2D>().enabled=false;
			}
		}
		if(myTray!=null)
		{
			// At 0.5 units per second, crossing the 2.1-unit gap between the tray positions takes
			// about 4.2 seconds.
			myTray.transform.position = Vector3.MoveTowards(myTray.transform.position, newPosition, Time.deltaTime * 0.5f);
		}
	}
}
