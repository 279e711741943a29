using UnityEngine;

public class RotateRays : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Frame-rate independent: 3500 degrees per second around the negative z axis.
		transform.Rotate (Vector3.back * Time.deltaTime * 3500f);
	}
}
