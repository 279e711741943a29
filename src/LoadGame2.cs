/*
 * Loads the Fruits2 or FlyB2 scene and restores normal time scale.
 */
using UnityEngine;

public class LoadGame2 : MonoBehaviour {
	public void LoadCF(){
		Application.LoadLevel("Fruits2");
		Time.timeScale = 1;

	}
	public void LoadFB(){
		Application.LoadLevel("FlyB2");
		Time.timeScale = 1;

	}
}
