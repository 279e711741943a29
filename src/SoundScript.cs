using UnityEngine;

public class SoundScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Sound plays only while something overlaps this trigger.
	/// </summary>
	void OnTriggerEnter2D()
	{
		GetComponent<AudioSource>().Play();
	}
	
	void OnTriggerExit2D()
	{
		GetComponent<AudioSource>().Stop();
	}
}
