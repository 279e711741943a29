using UnityEngine;

public class TyreRotateScript : MonoBehaviour {
	public GameObject LNumber;


    // Use this for initialization
    void Start ()
    {
		LNumber.SetActive (true);
		// Marks the first level as unlocked in PlayerPrefs without an explicit Save.
		PlayerPrefs.SetInt("unl",1);

    }

    // Update is called once per frame
    void Update ()
    {
		
        transform.Rotate(Vector3.back * Time.deltaTime * 100);
    }
}
