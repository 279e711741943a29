using UnityEngine;

/// <summary>
/// A sticker on the shirt follows the pointer while it is dragged. ShirtMiniGame removes this
/// component when the grid closes, so the stickers stay where they are.
/// </summary>
public class DragSticker : MonoBehaviour {

	void OnMouseDrag () {
		Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (pos.x, pos.y, transform.position.z);
	}
}
