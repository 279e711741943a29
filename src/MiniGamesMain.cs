/*
 * Loads the MiniGamesD scene on a button call or a mouse press, setting BackToMap.flagmainscene
 * first.
 */
using UnityEngine;

public class MiniGamesMain : MonoBehaviour {
	
	

	public void LoadGames()
	{
		BackToMap.flagmainscene = true;
	Application.LoadLevel("MiniGamesD");
	}

	/// <summary>
	/// Unity calls this on a press over this object's collider; the sound plays before the load.
	/// </summary>
	void OnMouseDown()
	{
		GetComponent<AudioSource>().Play();
		LoadGames();
	}
}
