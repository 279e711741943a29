using UnityEngine;
using DG.Tweening;

public class NumbersScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rises 3 units per second; each frame's Destroy call schedules removal 0.7 s later.
		transform.Translate (Vector2.up * Time.deltaTime * 3f);
		Destroy (gameObject, 0.7f);
	}
}
