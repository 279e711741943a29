using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RateManager : MonoBehaviour {

static float lastprompttime;

	// Use this for initialization
	void Start () {

		ShowRatusDialouge ();
				
	}

	public void ShowRatusDialouge()
	{
				Debug.Log(Time.time);
				// Once the player picks RATE this key is "yes" and the prompt never shows again.
				if (PlayerPrefs.GetString ("RatedkidDentist") == "yes")
						return;

				// lastprompttime is static and starts at 0, so the first call passes once Time.time
				// reaches 180; later calls need 180 seconds since the last prompt, counted across
				// scenes.
				if (Time.time - lastprompttime >= 180) 
				{
						lastprompttime = Time.time;			
						// The timer is still reset on other platforms, so those spend their
						// 180-second window without showing anything.
						if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
					{
							string title = "Kids Dentist";
							string message = "If you enjoy using " + title + " would you mind taking a moment to rate it? It would not take more than a minute.\n\nThanks for your support!";
										string yes = "RATE";
										string no = "REMIND ME LATER";

										MobileNativeDialog dialog = new MobileNativeDialog (title, message, yes, no);
										dialog.OnComplete += OnDialogClose;
					}
		}
	}//Enf of Rateus

	private void OnDialogClose(MNDialogResult result) {
		switch(result) {
			case MNDialogResult.YES: {
						PlayerPrefs.SetString ("RatedkidDentist", "yes");
						PlayerPrefs.Save ();
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.kids.dentist");
						Debug.Log ("rate clicked");
			}
				break;
				
			// NO stores nothing, so the prompt can come back after the next 180-second gap.
			case MNDialogResult.NO:
				Debug.Log ("No button pressed");
			break;
		}

		Debug.Log ("OnDialogClose called ()................ ");
	}
}
