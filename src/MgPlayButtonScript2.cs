/*
 * Button handler that loads the MiniGamesD2 scene and hides the TBg and MgDialouge objects.
 */
using UnityEngine;

public class MgPlayButtonScript2 : MonoBehaviour {
	
	public void PlayMGame()
	{
		Application.LoadLevel("MiniGamesD2");
		GameObject.Find("TBg").SetActive(false);
		GameObject.Find("MgDialouge").SetActive(false);
	}
}
