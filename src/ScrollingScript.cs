/*
 * Moves this object by speed times direction each frame and can drag the main camera along by the
 * same amount.
 */
using UnityEngine;

public class ScrollingScript : MonoBehaviour {
	public Vector2 speed = new Vector2 (2f,2f);
	public Vector2 direction = new Vector2 (-1f, 0f);

	public bool isLinkedToCamera = false;

	void  Update(){
		Destroy(gameObject, 10);
		Vector3 movement = new Vector3 (
			speed.x * direction.x ,
			speed.y * direction.y,
			0);
		// Scaling by deltaTime makes speed per second; the defaults move left at 2 units per
		// second.
		movement *= Time.deltaTime;
		transform.Translate (movement);

		if (isLinkedToCamera) {
			Camera.main.transform.Translate(movement);
		}
	}
}
