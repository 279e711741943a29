using UnityEngine;
using MobileNativePopups;
using DG.Tweening;
using Firebase.Analytics;

public class RemoveAdsSelection : MonoBehaviour {

	void Start ()
	{
		//button animation
		if (this.gameObject.name.Equals ("activity selection_remove ads_button")) {
		
			var s1 = DOTween.Sequence ();
			s1.Append (transform.DOMove (new Vector3 (0f, -4.37f, 0f), 0.25f)).SetEase(Ease.Linear).Append(transform.DOMove (new Vector3 (0f, -5.37f, 0f), 0.25f).SetDelay (7f)).SetEase(Ease.Linear);
		}
	}
	
	void OnMouseDown ()
	{

		GetComponent<AudioSource>().Play();
		if (this.gameObject.name.Equals ("activity selection_close_button")) {
			print ("removeadsclosebtn.........");
			this.transform.parent.transform.DOMove (new Vector3 (0f, -5.37f, 0f), 0.25f).SetEase(Ease.Linear);
		}
		//remove ads purchase dialog
		if (this.gameObject.name.Equals ("activity selection_remove ads_button")) {
			print ("removeads.......");
			ShowPurchaseDialogue ();
			FirebaseAnalytics.LogEvent ("ActivitySlctScn_RemoveAds_Btn");
     	}
	}

	/// <summary>
	/// shows the purchase dialogue.
	/// </summary>
	void ShowPurchaseDialogue ()
	{
		#if UNITY_ANDROID 
		if (Application.platform == RuntimePlatform.Android) {
					print("show purchase dialogue");
					string title      = "Remove Ads";
					string message    = "Do you want to remove ads? If you have already purchased it, please click restore.";
					string yes        = "BUY";
					string no         = "RESTORE";
					string cancel     = "CANCEL";
			
						
					MobileNativeRateUs popup = new MobileNativeRateUs(title, message, yes, cancel, no);
						// subscribe for popup callback
					popup.OnComplete += OnDialogClose;
						// show popup
					popup.Start();
			} 
		#endif
	}

	// default callback for all Dialogs
	void OnDialogClose(MNDialogResult result) {
		//parsing result
		switch (result) {
			case MNDialogResult.RATED:
				GameObject.Find ("IAB").GetComponent<InappManager> ().BuyProduct ("com.quarinia.crazychildrendentist.removeads");
				Debug.Log ("buy btn clicked");
				break;
			case MNDialogResult.REMIND:
				Debug.Log ("cancel btn clicked");
				break;
			case MNDialogResult.DECLINED:
				GameObject.Find ("IAB").GetComponent<InappManager> ().RestoreTransactions ();
				Debug.Log ("restore btn clicked");
				break;
		}
	} 
}
