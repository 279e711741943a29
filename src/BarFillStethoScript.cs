/*
 * While another trigger overlaps, the front image fills by 0.01 each frame, so it goes from empty
 * to full in 100 frames. Once full, this object's second collider is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarFillStethoScript : MonoBehaviour {

	public GameObject back;
	public Image front;
	bool touching;
	Collider2D[] colls;
	Collider2D col1;
	Collider2D col2;

	void Start () 
	{
		// Needs at least two Collider2D components on this object; the second one is turned off
		// when the bar is full.
		colls = GetComponents<Collider2D> ();
		col1 = colls [0];
		col2 = colls [1];
	
	}
	void Update() 
	{
		if (touching) 
		{
			front.fillAmount =front.fillAmount  + 0.01f;
		} 
		else if(!touching)
			
		{
			front.fillAmount = front.fillAmount ;
		}
		if (front.fillAmount >= 1.0f) 
		{
			col2.enabled = false;
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		other.GetComponent<Collider2D> ().enabled = false;
		touching =true;
	}

	void OnTriggerExit2D()
	{
		touching =false;
	}
}
