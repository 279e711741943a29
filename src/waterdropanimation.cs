/*
 * An endless DOTween loop: it scales to 1 over a second, falls 4 units over a second, snaps back
 * to the start position and scale, and repeats.
 */
using UnityEngine;
using DG.Tweening;

public class waterdropanimation : MonoBehaviour {
	// Use this for initialization
	void Start () {

		Sequence dropSequence = DOTween.Sequence();

		dropSequence.Append(transform.DOScale(1f,1f)).Append(transform.DOMove(
			new Vector3(transform.position.x,transform.position.y-4, 0), 1f))
			.Append(transform.DOMove(
			new Vector3(transform.position.x,transform.position.y, 0), 0))
			.Append(transform.DOScale(1f,0f))
			.SetLoops(-1);
	}
	

}
