/*
 * Starts play on tap by enabling heart spawning, bird control and the pause button, then hides the
 * backdrop and this object.
 */
using UnityEngine;

public class Tapstart : MonoBehaviour {
public GameObject heart;
public GameObject cloud;
	public void StartTap()
	{
		GameObject.Find("HeartControl").GetComponent<RandomHeart>().enabled=true;
		GameObject.Find("Tbg").SetActive(false);
		GameObject.Find("Bird").GetComponent<BridControlScript>().enabled=true;
		GameObject.Find("PauseButton").GetComponent<UnityEngine.UI.Button>().enabled=true;
		gameObject.SetActive(false);
	}
}
