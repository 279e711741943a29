/*
 * Mouse-draggable bone that counts toward BoonScript6.count when it reaches the object named
 * BoneMiniGame4O. That object then plays its sound and draws at sorting order 7, and this bone is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoonScript5 : MonoBehaviour 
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
		// Requires boonScene to be assigned, or reading its position throws.
		scencePosOut = boonScene.transform.position;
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
		if (other.name == "BoneMiniGame4O") 
		{
			other.GetComponent <AudioSource> ().Play ();
			other.GetComponent <Renderer> ().sortingOrder = 7;
			BoonScript6.count++;
			Debug.Log (BoonScript6.count);
			Destroy (gameObject);
		}
	}
}
