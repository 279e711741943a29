using UnityEngine;

public class DeletePref : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Clears all saved PlayerPrefs each time this object starts.
		PlayerPrefs.DeleteAll ();
	
	}
}
