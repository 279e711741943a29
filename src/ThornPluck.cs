/*
 * Handles plucking this thorn and slides the tray to follow the plucker's sprite. When a collider
 * showing pluckerIn enters, the face turns hurt, a sound plays, the bar fills by a quarter, this
 * collider turns off so the thorn counts once, and the plucker switches to pluckerOut. Each frame
 * the tray eases toward trayPosIn while the plucker shows pluckerOut and toward trayPosOut while
 * it shows pluckerIn.
 */
using UnityEngine;

public class ThornPluck : MonoBehaviour {
	
	
	public UnityEngine.UI.Image plukerFront;
	public Sprite pluckerOut ;
	public Sprite pluckerIn ;
	public GameObject plucker;
	/// <summary>
	/// Starts at the origin and keeps its last target while the plucker shows neither sprite.
	/// </summary>
	Vector3 newPosition ;
	public GameObject Faceexpressionobj;
	Vector3 trayPosOut = new Vector3 (-5.1f,-2.15f,0f);
	Vector3 trayPosIn = new Vector3 (-2.66f,-2.15f,0f);
	public GameObject myTray;
	bool trayMove = false;


	void OnTriggerEnter2D(Collider2D other)
	{
		GameObject.Find ("TrayThorn").GetComponent<Renderer> ().sortingOrder = 0;
		if (other.GetComponent<SpriteRenderer>().sprite==pluckerIn) {
		Faceexpressionobj.GetComponent<CharacterExpressions> ().ChangeExpression (CharacterExpressions.EXPRESSION.HURT, false);
			GetComponent<Collider2D> ().enabled = false;
			GameObject.Find ("ThornSound").GetComponent<AudioSource>().Play();
			// Four plucks fill the bar from empty to full.
			plukerFront.fillAmount += 0.25f;
			GetComponent<Collider2D> ().enabled = false;
			GetComponent<Renderer>().sortingOrder = -3;
		other.GetComponent<SpriteRenderer>().sprite =pluckerOut;


		}
	}

	// Update is called once per frame
	void Update()
	{
		PositionChange ();
	}
	void PositionChange ()
	{
		if(plucker.GetComponent<SpriteRenderer>().sprite==pluckerOut){
			newPosition = trayPosIn;
		}
		if(plucker.GetComponent<SpriteRenderer>().sprite==pluckerIn){
			newPosition = trayPosOut;
		}
		// At 0.6 units per second, the 2.44-unit slide between the two positions takes about four
		// seconds.
		myTray.transform.position = Vector3.MoveTowards (myTray.transform.position, newPosition, Time.deltaTime * 0.6f);
	}
		
	
}
