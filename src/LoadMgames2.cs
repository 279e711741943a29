using UnityEngine;

/// <summary>
/// Button handlers that load Fruits2 or FlyB2, the same scenes LoadGame2 loads, with time scale
/// reset.
/// </summary>
public class LoadMgames2 : MonoBehaviour {
	public void LoadGameCF(){
		Application.LoadLevel("Fruits2");
		Time.timeScale = 1;
	}
	public void LoadGameFB(){
		Application.LoadLevel("FlyB2");
		Time.timeScale = 1;
	}
}
