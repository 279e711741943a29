using UnityEngine;
using DG.Tweening;

/// <summary>
/// Level-4 plaster tray. CottonManager4 sends TrayMovesIn once the wound is clean, and the tray
/// slides in from its out position, at the places PlastManage4 gives for it.
/// </summary>
public class TrayL4 : MonoBehaviour {

	Vector3 trayPosIn = new Vector3 (-2.98f, -2.14f, 0);
	Vector3 trayPosOut = new Vector3 (-5.25f, -2.14f, 0);

	void TrayMovesIn () {
		transform.position = trayPosOut;
		transform.DOMove (trayPosIn, 0.5f).SetEase (Ease.Linear);
	}
}
