/*
 * Lets the player drag this bone with the mouse. On touching the object named BoneMini1O, that
 * object plays its sound and moves to sorting order 7, BoonScript6.count goes up by one, and this
 * bone is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boon1Script : MonoBehaviour 
{
	Vector3 scencePosOut;
	public GameObject boonScene;

	

	bool drag;
	bool temp;

	void OnMouseDown()
	{
		drag = true;
	}
	void OnMouseUp()
	{
		drag = false;
	}
	void Start()
	{

	}
	void Update()
	{
		if (drag) 
		{
			Vector3 mousePosT1 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Assigning a Vector2 puts the bone at z 0.
			transform.position = new Vector2(mousePosT1.x,mousePosT1.y);
		}
		
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "BoneMini1O") 
		{
			other.GetComponent <AudioSource> ().Play ();
			other.GetComponent <Renderer> ().sortingOrder = 7;
			BoonScript6.count++;
			Debug.Log (BoonScript6.count);
			Destroy (gameObject);
		}
	}
}
