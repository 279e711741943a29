/*
 * A click mutes all audio through the global AudioListener volume, hides this button, shows its
 * counterpart and logs an analytics event.
 */
using UnityEngine;
using Firebase.Analytics;

public class VolumeOff : MonoBehaviour
{

    public GameObject volumeOff;
    public void StopAudio()
    {
        AudioListener.volume = 0;
        gameObject.SetActive(false);
        volumeOff.SetActive(true);

    }
    void OnMouseDown()
    {
        StopAudio();
		FirebaseAnalytics.LogEvent("MM_VolumeOn_Btn");
    }
}
