/*
 * Sends each bubble from its spawn point straight up to y 7 over its own move time, and destroys
 * it when that time ends.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BaloonsParticle : MonoBehaviour 
{
	public List<GameObject> bubblesArr;
	public List<Vector2> SpawnPointsArr;
	public List<float> MoveTimeArr;
	// Use this for initialization
	void Start () 
	{
		// The three lists are matched by index, so SpawnPointsArr and MoveTimeArr need at least
		// bubblesArr.Count entries.
		for(int i=0;i<bubblesArr.Count;i++)
		{
			GameObject bubbleobject=bubblesArr[i];
			float timeslot=MoveTimeArr[i];
			Vector2 spawnpoint=SpawnPointsArr[i];
			
			bubbleobject.transform.position= spawnpoint;
			bubbleobject.transform.DOMove(new Vector3(bubbleobject.transform.position.x,7,0),timeslot).SetEase(Ease.Linear);
			Destroy(bubbleobject,timeslot);
		}
	}
}
