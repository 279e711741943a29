/*
 * Loads the configured scene on tap unless a LevelCompleteDilogue object exists. Before the fade
 * it resets four levels' defaults, sets banner visibility, runs a garbage collection and plays a
 * click.
 */
using UnityEngine;

public class HombtnScript : MonoBehaviour
{
	public string Levelname;
	public bool showbanner;

	private void OnMouseDown()
	{
		if (GameObject.Find("LevelCompleteDilogue"))
		{
			return;
		}

		LoadDefaults();
		AdmobIntersitialLoader.IsBannerShowing(showbanner);
		System.GC.Collect();
		GetComponent<AudioSource>().Play();
		AutoFade.LoadLevel(Levelname, 0.5f, 0.5f, Color.black);
		ToothPasteMinigame.flagrotatecap = true;
	}

	private void LoadDefaults()
	{
		Level9.Loaddefaultvalues();
		Level2.Loaddefaultvalues();
		Level3.Loaddefaultvalues();
		Level4.Loaddefaultvalues();
	}
}
