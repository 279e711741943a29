/*
 * Scrolls the material texture sideways by elapsed time times speed; at 0.5, the texture shifts
 * one full repeat every two seconds.
 */
using UnityEngine;

public class ScrollScrit : MonoBehaviour {

	public float speed = 0.5f;

	void  Update(){

		GetComponent<Renderer>().sortingLayerName = "Default";
		GetComponent<Renderer>().sortingOrder = 10;
		Vector2 offSet = new Vector2 (Time.time * speed,0f);
		GetComponent<Renderer>().material.mainTextureOffset = offSet;
	}
}
