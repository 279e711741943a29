/*
 * Spins this object about the negative z axis at 100 degrees per second. It shows both overlays,
 * sets unl4 and fades to Map after three seconds.
 */
using UnityEngine;

public class TyreRotateScript4 : MonoBehaviour {
	public GameObject transBg;
	public GameObject LNumber;
	// Use this for initialization
	void Start () {

		transBg.SetActive (true);
		LNumber.SetActive (true);
		PlayerPrefs.SetInt ("unl4", 1);
		Invoke ("LoadLevel", 3f);
	}
	
	void LoadLevel () 
	{
		
		AutoFade.LoadLevel ("Map", 1f, .5f, Color.black);
	}
	void Update () 
	{
		transform.Rotate (Vector3.back * Time.deltaTime * 100);
	}
}
