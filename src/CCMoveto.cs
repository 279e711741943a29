/*
 * Moves the object to enpoint: world space goes linearly from the Start position over duration
 * seconds, while local space eases from the current position; call create before Start so Start
 * reads the chosen space.
 */
using UnityEngine;

public class CCMoveTo : MonoBehaviour {

	public Vector3 enpoint;
	Vector3 startpoint;
	public float duration;

	public bool flaglocalspace;
	float timestart;
	// Use this for initialization
	void Start () {
		if(flaglocalspace)
		{
			startpoint=transform.localPosition;
		}else
		{
			startpoint=transform.position;
		}
		timestart=Time.time;
	}
	
	public void create (Vector3 dpoint,float time,bool local){
	
		flaglocalspace=local;
		duration=time;
		enpoint=dpoint;

	}
	void Update () {
		float speed = 1/duration;
		if(flaglocalspace)
		{
			// Each frame covers 2*deltaTime/duration of the remaining gap, so the object only
			// approaches enpoint; with duration 1 and deltaTime 0.02, that is 4% per frame.
			transform.localPosition=Vector3.Lerp(transform.localPosition,enpoint,Time.deltaTime*speed*2);
		}else
		{
			// Lerp clamps t at 1, so the object holds at enpoint once duration has passed.
			transform.position=Vector3.Lerp(startpoint,enpoint,(Time.time-timestart)/duration);
		}
	}
}
