/*
 * Each method loads one mini-game scene by name and sets Time.timeScale back to 1. The time scale
 * is global and survives scene loads, so a game paused at 0 would otherwise stay frozen.
 */
using UnityEngine;
using System;



public class LoadGame : MonoBehaviour {
	public void LoadCF(){
		GC.Collect ();
		Application.LoadLevel("Fruits");
		Time.timeScale = 1;

	}
	public void LoadFB(){
		GC.Collect ();
		Application.LoadLevel("FlyB");
		Time.timeScale = 1;

	}
	public void LoadWhackaPet(){
		GC.Collect ();
		Application.LoadLevel("hammerminigame");
		Time.timeScale = 1;
	}
	public void LoadCarRacing(){
		Application.LoadLevel("carracing");
		Time.timeScale = 1;
		GC.Collect();
	}
}
