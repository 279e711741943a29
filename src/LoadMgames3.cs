using UnityEngine;

/// <summary>
/// Button handlers that load Fruits3 or FlyB3, the same scenes LoadGame3 loads, with time scale
/// reset.
/// </summary>
public class LoadMgames3 : MonoBehaviour {
	public void LoadGameCF(){
		Application.LoadLevel("Fruits3");
		Time.timeScale = 1;
	}
	public void LoadGameFB(){
		Application.LoadLevel("FlyB3");
		Time.timeScale = 1;
	}
}
