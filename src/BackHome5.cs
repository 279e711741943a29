/*
 * Button handler that plays a sound, disables the button so it cannot be pressed again, then fades
 * to the Map scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BackHome5 : MonoBehaviour {
	
	public void Back5() 
	{
		GetComponent<AudioSource> ().Play ();
		gameObject.GetComponent<Button>().enabled=false;
		GC.Collect();

		AutoFade.LoadLevel("Map", 0.7f, 0.5f, Color.black);
					
	}
}
