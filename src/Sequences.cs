using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves, turns and scales the target in one DOTween Sequence.
/// </summary>
public class Sequences : MonoBehaviour {
	
	
	public Transform target;
	
	
	private void Start()
	{
		Sequence s = DOTween.Sequence();
		s.Append(target.DOMoveY(2, 1));
		s.Join(target.DORotate(new Vector3(0, 135, 0), 1, RotateMode.Fast));
		s.Append(target.DOScaleY(0.2f, 1));
		// This is inserted at time 0 and spans the whole sequence, so it moves 4 units in x
		// relative to the start, across both appended steps.
		s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());
		// With Yoyo, 4 loops play forward, back, forward, back.
		s.SetLoops(4,LoopType.Yoyo);
	}
}
