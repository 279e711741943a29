/*
 * Loads no scene. Each method hides starsbg and activates the panel for the chosen mini-game: the
 * tip panels for CF and FB, or the hammer or car racing object. The panel shown then decides what
 * happens next.
 */
using UnityEngine;

public class LoadMgames : MonoBehaviour {


	public GameObject tipCf,tipFb;
	public GameObject hammerminigame,carracingminigame;

	public GameObject starsbg;

	public void LoadGameCF(){
		starsbg.SetActive (false);
		tipCf.SetActive (true);
	}

	public void LoadGameFB(){
		starsbg.SetActive (false);
		tipFb.SetActive (true);
	}
	public void LoadHammerMiniGame(){
		starsbg.SetActive (false);
		hammerminigame.SetActive (true);
	}

	public void LoadCarRacingMiniGame(){
		starsbg.SetActive (false);
		carracingminigame.SetActive (true);
	}
}
