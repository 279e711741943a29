/*
 * Drags this bone with the mouse while it is held. Touching the object named BoneMiniO plays that
 * object's sound, raises its sorting order to 7, adds one to BoonScript6.count and destroys this
 * bone.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoonScript2 : MonoBehaviour 
{
	Vector3 scencePosOut;
	public GameObject boonScene;

	bool temp;

	bool drag;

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
		if (other.name == "BoneMiniO") 
		{
			other.GetComponent <AudioSource> ().Play ();
			other.GetComponent <Renderer> ().sortingOrder = 7;
			BoonScript6.count++;
			Debug.Log (BoonScript6.count);
			Destroy (gameObject);
		}
	}
}
