using UnityEngine;
using Firebase.Analytics;

public class VolumeOn : MonoBehaviour
{
    
    public GameObject volumeOn;
	/// <summary>
	/// Plays this button's own sound, restores full global volume, swaps to the counterpart button
	/// and logs an analytics event.
	/// </summary>
	public void AudioOn(){
		GetComponent<AudioSource> ().Play ();
		AudioListener.volume = 1;
		volumeOn.SetActive (true);
		gameObject.SetActive (false);
	}
    void OnMouseDown()
    {
		AudioOn ();
   		FirebaseAnalytics.LogEvent("MM_VolumeOff_Btn");
    }
}
