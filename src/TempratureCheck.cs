/*
 * When a Tmeter-tagged collider enters this object during a drag, it shows the lips, hides the
 * open mouth and disables the thermometer's script and sound.
 */
using UnityEngine;

public class TempratureCheck : MonoBehaviour {
	public GameObject sLip;
	public GameObject mouthOpen;
	bool drag;

	void OnMouseDwon()
	{
		drag=true;
	}

	void OnMouseUp()
	{
		drag=true;
	}
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D other)

	{ 
		// The thermometer's public drag flag is true only between its press and release.
		if(other.tag=="Tmeter" && GameObject.Find("Check Up_tool_thermometer").GetComponent<thermometerScript>().drag)
				{
			sLip.SetActive (true);
			mouthOpen.SetActive(false);
			GameObject.Find("Check Up_tool_thermometer").GetComponent<thermometerScript>().enabled=false;
			GameObject.Find("Check Up_tool_thermometer").GetComponent<AudioSource>().enabled=false;
				}

	}
}
