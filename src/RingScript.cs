/*
 * Toggles this object's active state at start, then schedules the toggle to repeat every 0.3
 * seconds after 0.1.
 */
using UnityEngine;

public class RingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		OnOff ();
		InvokeRepeating ("OnOff",0.1f, 0.3f);
	}
	
	void OnOff () {
		this.gameObject.SetActive (!this.gameObject.activeSelf);
	}
}
