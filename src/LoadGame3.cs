using UnityEngine;

/// <summary>
/// Loads the Fruits3 or FlyB3 scene and restores normal time scale.
/// </summary>
public class LoadGame3 : MonoBehaviour {
	public void LoadCF(){
		Application.LoadLevel("Fruits3");
		Time.timeScale = 1;

	}
	public void LoadFB(){
		Application.LoadLevel("FlyB3");
		Time.timeScale = 1;

	}
}
