/*
 * Endlessly moves the object 0.2 units up and right and back, 0.3 seconds each way.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowAnimation : MonoBehaviour 
{
	void Start () 
	{
		Vector2 pos=transform.position;
		transform.DOMove(new Vector3(pos.x+0.2f,pos.y+0.2f,0),0.3f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
	}
}
