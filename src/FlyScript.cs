/*
 * Wanders between random points: picks a target in a fixed box, turns toward it each frame, moves
 * only once nearly facing it, and picks a new target within one unit.
 */
using UnityEngine;

public class FlyScript : MonoBehaviour {

	public float speed = 20;
	public float rotateSpeed = 5;
	private Vector3 newPosition;
	public GameObject cream;
	void Start ()
	{
		PositionChange ();
	}

	void PositionChange()
	{
			// Targets fall in x [-3,3] and y [-3.5,3.5], and the sprite is mirrored horizontally
			// when the target lies to the right.
			newPosition = new Vector2(Random.Range(-3f,3f),Random.Range(-3.5f,3.5f));
	
		if (newPosition.x>transform.position.x) 
		{
			transform.localScale = new Vector3(-1f, 1f, 1f);
				}
		else
			transform.localScale = Vector3.one;
	}
	
	void Update ()
	{
		if (Vector2.Distance (transform.position,newPosition)<1f) {

			PositionChange ();
		}
		if (LookAt2D (newPosition))
			transform.position = Vector3.Lerp (transform.position, newPosition, Time.deltaTime * speed);
	}

	bool LookAt2D(Vector3 lookAtPosition)
	{
		float x=lookAtPosition.x-transform.position.x;
		float y=lookAtPosition.y-transform.position.y;
		
		// Atan2(x,y) measures the angle from the up axis, and the rotation about back turns the
		// object's up axis toward the target.
		float angle=Mathf.Atan2(x,y)*Mathf.Rad2Deg;
		Quaternion lookAt=Quaternion.AngleAxis(angle,Vector3.back);
		transform.rotation=Quaternion.Slerp(transform.rotation,lookAt,Time.deltaTime*rotateSpeed);
		
		// Returns true only within 1° of the target heading, so Update moves the object only once
		// it faces the target.
		if(Quaternion.Angle(transform.rotation, lookAt) < 1f)
		{
			return true;
		}
		else return false;
	}
}
