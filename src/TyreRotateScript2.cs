using UnityEngine;

public class TyreRotateScript2 : MonoBehaviour {

	public GameObject transBg;
	public GameObject LNumber;


	// Use this for initialization
	void Start ()
	{
		transBg.SetActive (true);
		LNumber.SetActive (true);		
		// Unlock flag for the next level; written without PlayerPrefs.Save.
		PlayerPrefs.SetInt ("unl2", 1);
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (Vector3.back * Time.deltaTime * 100);

	}
}
