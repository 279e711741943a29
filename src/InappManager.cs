using UnityEngine;

/// <summary>
/// In-app purchases, on the scene object "IAB". A paid or restored remove-ads product sets the
/// "removeads" key that the ad places read; unpaid answers change nothing.
/// </summary>
public class InappManager : MonoBehaviour {

	const string removeAdsProduct = "com.quarinia.crazychildrendentist.removeads";

	public void BuyProduct (string productId) {
		if (BillingStore.Purchase (productId)) {
			OnProductOwned (productId);
		}
	}

	public void RestoreTransactions () {
		foreach (string productId in BillingStore.Restore ()) {
			OnProductOwned (productId);
		}
	}

	void OnProductOwned (string productId) {
		if (productId == removeAdsProduct) {
			PlayerPrefs.SetInt ("removeads", 1);
			PlayerPrefs.Save ();
		}
	}
}
