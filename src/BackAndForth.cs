/*
 * Swings the object sideways around its start position. With delta 1.5 and speed 2, x stays within
 * ±1.5 and one cycle takes about 3.14 seconds.
 */
using UnityEngine;

public class BackAndForth : MonoBehaviour
{
	Vector3 startPos;

	// Use this for initialization
	void Start ()
	{
		startPos=transform.position;
	}

	public float delta = 1.5f;


	public float speed = 2.0F;

	void Update ()
	{
		Vector3 v = startPos;
		v.x += delta * Mathf.Sin (Time.time * speed);
		transform.position = v;
	}
}
