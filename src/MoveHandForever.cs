/*
 * Moves this object from startpoint to endpoint over and over with CCMoveTo components. MoveHand
 * reschedules itself every 0.5 + delay seconds. In two-way mode it first moves back to startpoint
 * over time, then heads to endpoint; otherwise it snaps to startpoint and moves on at once. Each
 * step removes the current CCMoveTo before adding a new one.
 */
using UnityEngine;

public class MoveHandForever : MonoBehaviour {

	public Vector3 startpoint;
	public Vector3 endpoint;
	public float time;
	public bool flaglocal;
	public bool flagtwoway;
	public float delay;
	// Use this for initialization
	void Start () {
		MoveHand ();
	}
	

	void MoveHand()
	{
		Destroy (GetComponent <CCMoveTo>());

		if (flagtwoway) {
						gameObject.AddComponent<CCMoveTo> ().create (startpoint, time, flaglocal);
						// Invoke by name, so renaming MoveToEndPoint breaks the two-way path.
						Invoke ("MoveToEndPoint", time);
				} else {
			if(flaglocal)
				transform.localPosition=startpoint;
			else transform.position=startpoint;
			MoveToEndPoint();		
				}
		// If time is longer than 0.5 + delay, the next cycle begins before the current move
		// finishes.
		Invoke ("MoveHand", 0.5f + delay);

	}

	void MoveToEndPoint()
	{
		Destroy (GetComponent <CCMoveTo>());
		gameObject.AddComponent<CCMoveTo> ().create(endpoint, time,flaglocal);
		// Only an object named onion_piece plays its sound on each move to endpoint.
		if(gameObject.name=="onion_piece")
		{
			GetComponent<AudioSource>().Play();
		}

	}
}
