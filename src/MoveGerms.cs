/*
 * Makes this object pop up again and again at random spawn points with a DOTween sequence. It
 * jumps to a chosen point, rises 0.4 units in 0.5 s after a random 1.5 to 3 s delay, then drops
 * back in 0.3 s.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class MoveGerms : MonoBehaviour {

	public List<Vector2> SpawnPointsArr;

	void Start () {
		movegerm ();
	}
	
	void movegerm()
	{
		float randDelayStart=Random.Range (1.5f, 3.0f);
		// The integer Random.Range excludes 3, so only indices 0 to 2 are chosen, and the list
		// needs at least three entries.
		Vector2 randomPosition = SpawnPointsArr [Random.Range (0, 3)];
		transform.localPosition = randomPosition;
		Vector3 raisedPosition = new Vector3 (randomPosition.x, randomPosition.y + 0.4f, 0f);
		
		Sequence sq = DOTween.Sequence ();
		// OnComplete on the drop calls movegerm again, which restarts the cycle at a new point.
		sq.Append(transform.DOLocalMove (raisedPosition, 0.5f, false).SetEase (Ease.Linear)).SetDelay (randDelayStart).Append (transform.DOLocalMove (randomPosition, 0.3f, false).SetEase (Ease.Linear).SetDelay (0.5f).OnComplete (movegerm));
	}
}
