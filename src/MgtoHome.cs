/*
 * Forces a garbage collection, fades to the Map scene, then plays this object's sound.
 */
using UnityEngine;

public class MgtoHome : MonoBehaviour {
	
	public void MgHome()
	{
		System.GC.Collect();
		AutoFade.LoadLevel("Map", 0.7f, 0.5f, Color.black);
		GetComponent<AudioSource>().Play();
	}
}
