/*
 * On start, forces a 2:3 camera aspect and hides the button while global audio volume is zero.
 */
using UnityEngine;

public class PlayBackGroundAudio : MonoBehaviour {
	public GameObject button;
	// Use this for initialization
	void Start () {
		Camera.main.aspect = 2f / 3f;
		if (AudioListener.volume == 0f) {
			button.SetActive (false);		
		}
	}
	
}
