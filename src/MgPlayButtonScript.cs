using UnityEngine;

/// <summary>
/// Button handler that loads the MiniGamesD scene and leaves Time.timeScale as it is.
/// </summary>
public class MgPlayButtonScript : MonoBehaviour {
	#region button
	public void PlayMGame(){
		Application.LoadLevel ("MiniGamesD");
	}
	#endregion
}
