/*
 * Mouse-dragged bone that matches the object named BoneMiniGame5O. On contact that object plays
 * its sound and draws at sorting order 7, the shared BoonScript6.count increases, and the bone is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoonScrip3 : MonoBehaviour 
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
		if (other.name == "BoneMiniGame5O") 
		{
			other.GetComponent <AudioSource> ().Play ();
			other.GetComponent <Renderer> ().sortingOrder = 7;
			BoonScript6.count++;
			Debug.Log (BoonScript6.count);
			Destroy (gameObject);
		}
	}
}
