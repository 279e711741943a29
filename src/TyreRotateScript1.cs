using UnityEngine;

public class TyreRotateScript1 : MonoBehaviour {

	public GameObject transBg;
	public GameObject LNumber;


	// Use this for initialization
	void Start () 
	{
		transBg.SetActive (true);
		LNumber.SetActive (true);
		// Saved straight away, unlike the other unlock scripts.
		PlayerPrefs.SetInt ("unl1", 1);
		PlayerPrefs.Save ();
	}

	// Update is called once per frame
	void Update () 
	{
		transform.Rotate (Vector3.back * Time.deltaTime * 100);
	}
}
