using UnityEngine;

public class RotateRays3 : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Spins 295 degrees per second, scaled by frame time, around negative z.
		transform.Rotate (Vector3.back * Time.deltaTime * 295f);
	}
}
