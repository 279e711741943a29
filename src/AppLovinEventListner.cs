/*
 * On Android, sets up the AppLovin SDK once, keeps the first listener object alive across scene
 * loads, and preloads both an interstitial and a rewarded ad. Ad events arrive as strings in
 * onAppLovinEventReceived. That method logs each event, reloads the interstitial once it is
 * hidden, and after a stopped video sends OnVideoCompleted to objselected and loads the next
 * rewarded ad.
 */
using UnityEngine;
using System;

public class AppLovinEventListner : MonoBehaviour
{
  public GameObject objselected;

	public static int sessioncount;
	public static bool isintersterstitial;
	private static AppLovinEventListner instance = null;


	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			// A later copy of this object, for example from reloading its scene, is destroyed, so
			// the SDK is set up only once. Off Android nothing here runs.
			if (instance == null)
			{
				AppLovin.InitializeSdk();
				AppLovin.SetVerboseLoggingOn("true");
				AppLovin.SetUnityAdListener(this.gameObject.name);
				LoadInterstitial();
				LoadRewardedInterstial();
				DontDestroyOnLoad (this.gameObject); 

				instance = this; 
			} 
			else if (instance != this) 
			{
				Destroy (gameObject); 
			} 
		}
	}
	public void onAppLovinEventReceived(String ev)
	{
		if (ev.Equals("LOADED"))
		{
			Debug.Log("Applovin interstial "+ev);
		}
		if (ev.Equals("LOADFAILED"))
		{
			Debug.Log("Applovin interstial "+ev);
		}
		if (ev.Equals("DISPLAYED"))
		{
			Debug.Log("Applovin interstial "+ev);
		}
		if (ev.Equals("HIDDEN"))
		{

			Debug.Log("Applovin interstial "+ev);

			LoadInterstitial();

		}
		if (ev.Equals("CLICKED"))
		{
			Debug.Log("Applovin interstial "+ev);
		}
		if (ev.Equals("VIDEOBEGAN"))
		{
			Debug.Log("Applovin interstial "+ev);
		}
		if (ev.Equals("VIDEOSTOPPED"))
		{
			// If objselected is unset, no completion message is sent and the rewarded ad is not
			// reloaded either.
			if (objselected) 
			{
				objselected.SendMessage ("OnVideoCompleted");
				LoadRewardedInterstial();
			}
			Debug.Log("Applovin interstial "+ev);
		}
		if (ev.Equals("REWARDAPPROVED"))
		{
		}
	}

	public void LoadInterstitial()
	{
		Debug.Log("load interstitialvideo");

		AppLovin.PreloadInterstitial();
	}

	public void LoadRewardedInterstial()
	{
		Debug.Log("loadrewardedvideo");

		AppLovin.LoadRewardedInterstitial();
		AppLovin.SetRewardedVideoUsername("cooluser");
	}
}
