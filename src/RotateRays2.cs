using UnityEngine;

public class RotateRays2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// On Start, saves miniGameDestroy2 and Level4Unlock as 1 in PlayerPrefs.
		PlayerPrefs.SetInt ("miniGameDestroy2",1);
		PlayerPrefs.SetInt ("Level4Unlock",1);
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.back * Time.deltaTime * 100f);
	}
}
