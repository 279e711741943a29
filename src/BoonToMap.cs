/*
 * Button handler that plays a sound, disables the button, and fades to the Map scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BoonToMap : MonoBehaviour 
{
	public void Bhome()
		{
		GetComponent <AudioSource> ().Play ();
		gameObject.GetComponent<Button>().enabled=false;
		GC.Collect();
		AutoFade.LoadLevel("Map", 0.7f, 0.5f, Color.black);
		}
}
