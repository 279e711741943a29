/*
 * Bobs the object up 0.45 units and back every 0.25 seconds, looping forever with linear easing.
 */
using DG.Tweening;
using UnityEngine;

public class handmoveanimation : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
		Vector2 pos = this.transform.position;
		this.transform.DOMove(new Vector3(pos.x, pos.y + 0.45f, 0), 0.25f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
	}
}
