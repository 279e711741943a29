using UnityEngine;

/// <summary>
/// Re-enables the Animator each time the object is activated, so its animation plays again on every
/// showing.
/// </summary>
public class MgDialougeScript : MonoBehaviour {
	void OnEnable(){
		GetComponent<Animator> ().enabled = true;
	}
}
