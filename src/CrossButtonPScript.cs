/*
 * Hides the assigned dialog object whenever CloseP is called.
 */
using UnityEngine;

public class CrossButtonPScript : MonoBehaviour {

	public GameObject dialouge;
	public void CloseP()
	{
		
		dialouge.SetActive (false);
	}
}
