/*
 * Shrinks the object to 0.8 scale while it is pressed and restores unit scale on release.
 */
using UnityEngine;

public class ShowStoreDialogue : MonoBehaviour {

	public GameObject diglogue;

	void OnMouseDown()
	{
		transform.localScale=new Vector2(0.8f,0.8f);
	}

	void OnMouseUp()
	{
		transform.localScale=Vector2.one;
	}
}
