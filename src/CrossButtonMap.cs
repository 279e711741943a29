/*
 * Closes a map dialog. It re-enables the six fixed buttons, found by name, plus one mini-game
 * button picked by MiniGameDOScritp.mapCount, then hides the dialog and its background.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossButtonMap : MonoBehaviour {

	public GameObject dialouge;
	public GameObject bg;

	public void dialougeClose()
	{
		GameObject.Find ("1Ena").GetComponent<Button> ().enabled = true;
		GameObject.Find ("2Ena").GetComponent<Button> ().enabled = true;
		GameObject.Find ("4Ena").GetComponent<Button> ().enabled = true;
		GameObject.Find ("5Ena").GetComponent<Button> ().enabled = true;
		GameObject.Find ("MgEna").GetComponent<Button> ().enabled = true;
		GameObject.Find ("3Ena").GetComponent<Button> ().enabled = true;
		// Only counts 1, 2 and 5 enable a mini-game button; any other value leaves all three as
		// they were. GameObject.Find returns only active objects, so every named button must be
		// active.
		if (MiniGameDOScritp.mapCount == 1){
			GameObject.Find ("MiniGamesEn1").GetComponent<Button> ().enabled = true;
		}
		else if(MiniGameDOScritp.mapCount == 2){
			GameObject.Find ("MiniGamesEn2").GetComponent<Button> ().enabled = true;
			
		}
		else if(MiniGameDOScritp.mapCount == 5){
			GameObject.Find ("MiniGamesEn3").GetComponent<Button> ().enabled = true;
			
		}
		

		
		dialouge.SetActive (false);
		bg.SetActive (false);
		
	}
}
