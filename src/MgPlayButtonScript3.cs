/*
 * Button handler that loads the MiniGamesD3 scene and hides the TBg and MgDialouge objects.
 */
using UnityEngine;

public class MgPlayButtonScript3 : MonoBehaviour {
	
	public void PlayMGame()
	{
		Application.LoadLevel("MiniGamesD3");
		GameObject.Find("TBg").SetActive(false);
		GameObject.Find("MgDialouge").SetActive(false);
	}
}
