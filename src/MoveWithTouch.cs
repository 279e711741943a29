/*
 * Holds a touch position, a fixed point and a speed of 0.5, but its Start and Update bodies are
 * empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveWithTouch : MonoBehaviour {
	
	private Vector2 touchPosition;
	Vector3 pos = new Vector3 (1.71f, -1.64f, 0);
	float speed = 0.5f;
	
	void Start () {
	
	}
	
	void Update () {
	}
}
