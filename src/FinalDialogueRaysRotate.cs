using UnityEngine;

public class FinalDialogueRaysRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Turns about the view axis at 100 degrees per second, independent of frame rate.
		transform.Rotate(Vector3.back*Time.deltaTime*100);
	}
}
