/*
 * Eases the local scale toward the target set through create, each frame closing a fraction
 * 2·deltaTime/duration of the remaining gap.
 */
using UnityEngine;

public class CCScaleTo:MonoBehaviour
{
	public Vector3 enpoint ;
	private Vector3 startpoint;
	public float duration;
	private float time;
	void Start ()
	{
		startpoint = transform.localScale;
	}

	public void create (Vector3 scale, float time)
	{
		duration = time;
		enpoint = scale;
	}

	void Update ()
	{
		float lerpspeed = 1.0f / duration;
		transform.localScale = Vector3.Lerp (transform.localScale, enpoint, Time.deltaTime * lerpspeed * 2.0f);
	}

}
