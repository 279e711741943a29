/*
 * Draggable bone that also holds the count shared by all the bone scripts. Touching the object
 * named BoneMini3O plays its sound, sets its sorting order to 7, adds one and destroys this bone.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoonScript6 : MonoBehaviour 
{
	Vector3 scencePosOut;
	public GameObject boonScene;
	public static int count;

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
		// Resets the shared tally each time this component starts.
		count = 0;
	}
	void Update()
	{
		if (drag) 
		{
			Vector3 mousePosT1 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			transform.position = new Vector2(mousePosT1.x,mousePosT1.y);
		}
		
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "BoneMini3O") 
		{
			other.GetComponent <AudioSource> ().Play ();
			other.GetComponent <Renderer> ().sortingOrder = 7;
			count++;
			Debug.Log (count);
			Destroy (gameObject);
		}
	}
}
