/*
 * Each frame starts a TyreOut coroutine, which disables the animator after 1 s and, after 1.5 s,
 * moves the object one step toward posOut.
 */
using UnityEngine;
using System.Collections;

public class FtyerOut : MonoBehaviour {

	private Vector3 pos = new Vector3(-10,0,0);
	private Vector3 posOut = new Vector3(4.5f,-1.69f, 0f);
	private Vector3 tyreMove1 = new Vector3(-1.7f,-2.17f, 0);

	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
		StartCoroutine (TyreOut ());
	}

	IEnumerator TyreOut() {
		
		yield return new WaitForSeconds (1f);
		GetComponent<Animator>().enabled = false;
		yield return new WaitForSeconds (0.5f);
		// Each coroutine moves only once, so steady motion comes from Update starting a new
		// coroutine every frame.
		transform.position = Vector3.MoveTowards(transform.position, posOut, Time.deltaTime * 30f);

	}
}
