using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoneButtonScript : MonoBehaviour {

	public GameObject score;
	public GameObject unlockBack;
	public GameObject unlockFront;
	public GameObject unlockBack1;
	public GameObject unlockFront1;
	public GameObject crossButton;
	public GameObject unlockBack2;
	public GameObject unlockFront2;
    public GameObject panel;
    public GameObject gameControl;
	BasketMoveScript basket;
	GameObject basketFront;


	void Start(){
		basketFront = GameObject.Find ("basket_front");
		basket = basketFront.GetComponent<BasketMoveScript> ();
	}
	public void LevelUnlock (){
		// All branches load MiniGamesD at normal speed, since Time.timeScale persists across scene
		// loads; a count of 1300 or more hides the round's UI first.
		Time.timeScale = 1f;
		if (MiniGameDOScritp.mapCount == 4) {
			Application.LoadLevel ("MiniGamesD");
		} else if (basket.count >= 1300) {
			gameControl.SetActive (false);
			GameObject.Find ("Success").SetActive (false);
			panel.SetActive (false);

            score.SetActive (false);
			gameObject.SetActive (false);
			Application.LoadLevel ("MiniGamesD");
		} else {
			Application.LoadLevel ("MiniGamesD");
		}
    }
}
