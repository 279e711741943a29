/*
 * Handles the level-complete dialog's thanks button. It resets the static progress of several
 * minigames, closes the dialog and fades to the selection scene. For players without removeads it
 * counts sessions and shows a preloaded interstitial once the count reaches 2.
 */
using UnityEngine;
using DG.Tweening;

public class LevelCompleteDialogue : MonoBehaviour {

	public AudioSource btnclickSound;
	
	void OnMouseDown()
	{
		if (this.gameObject.name == "button_thanks")
						{
					LoadDefaults();
					this.GetComponent<BoxCollider2D>().enabled=false;
					btnclickSound.Play();
					this.transform.parent.parent.gameObject.SetActive(false);
					// Starts the fade and scene change.
					System.GC.Collect();
					AutoFade.LoadLevel ("selectionscene",0.5f, 0.5f, Color.black);
					if(PlayerPrefs.GetInt("removeads")!=1)
					{
					AppLovinEventListner.sessioncount++;
					if(	AppLovin.HasPreloadedInterstitial())
					{
						// The first completion leaves the count at 1; the second reaches 2, shows
						// the ad and resets to 0. Without a preloaded ad, the count keeps growing.
						if(AppLovinEventListner.sessioncount>=2)
						{
							AppLovinEventListner.isintersterstitial = true;
							AppLovin.ShowInterstitial();
							AppLovinEventListner.sessioncount = 0;
							Debug.Log("showing applovin interstitial");
							SelectionScene.showremoveAds = true;
						}
						Debug.Log("applovin session count  = "+AppLovinEventListner.sessioncount);
					}
				}
					}
		}

	/// <summary>
	/// These statics survive scene loads, so they must be reset before a level can be replayed.
	/// </summary>
	void LoadDefaults()
	{
		ToothPasteMinigame.flagrotatecap=true;//flag for rotating cap of the toothpast level

		Level9.Loaddefaultvalues();
		Level2.Loaddefaultvalues();
		Level3.Loaddefaultvalues();
		Level4.Loaddefaultvalues();

			
	}
}
