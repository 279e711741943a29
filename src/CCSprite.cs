using UnityEngine;
using DG.Tweening;

/// <summary>
/// A cocos-style sprite node: a GameObject with a SpriteRenderer and a BoxCollider2D made from a
/// Sprite, the tween that moves it, and a touch flag.
/// </summary>
public class CCSprite {

	public GameObject mobject;
	public Tween action;
	bool touchEnable;

	public CCSprite (Sprite sprite) {
		mobject = new GameObject (sprite.name);
		mobject.AddComponent<SpriteRenderer> ().sprite = sprite;
		mobject.AddComponent<BoxCollider2D> ();
	}

	public void setAction (Tween tween) {
		action = tween;
	}

	public void setName (string name) {
		mobject.name = name;
	}

	public void setPosition (Vector2 position) {
		mobject.transform.position = new Vector3 (position.x, position.y, mobject.transform.position.z);
	}

	public Vector2 getPosition () {
		return mobject.transform.position;
	}

	public void setTouchEnable (bool enable) {
		touchEnable = enable;
	}

	public bool isTouchEnable () {
		return touchEnable;
	}
}
