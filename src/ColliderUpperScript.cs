/*
 * Reacts when a Player-tagged collider enters this object's 2D trigger.
 */
using UnityEngine;

public class ColliderUpperScript : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag=="Player")
		{
			other.GetComponent<Rigidbody2D>().AddForce(Vector3.zero);
		}
	}
}
