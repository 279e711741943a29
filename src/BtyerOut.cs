/*
 * Moves its object toward the fixed point posOut. Each Update starts a coroutine that turns off
 * the Animator after one second and, half a second later, takes one MoveTowards step of up to 30
 * units per second.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BtyerOut : MonoBehaviour {

	Vector3 pos = new Vector3 (-10, 0, 0);
	Vector3 posOut = new Vector3 (4.5f, -1.69f);
	Vector3 tyreMove = new Vector3 (1.7f, -2.17f, 0);


	// Use this for initialization
	void Start () {
	}
    
	// Update is called once per frame
	void Update () {
		StartCoroutine (TyreOut1());
	}
	IEnumerator TyreOut1(){
		yield return new WaitForSeconds (1);
		GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds (0.5f);
		transform.position = Vector3.MoveTowards (transform.position, posOut, Time.deltaTime * 30.0f);

	}

}
