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
	BasketMoveScript move1;
	GameObject obj2;


	void Start(){
		obj2 = GameObject.Find ("basket_front");
		move1 = obj2.GetComponent<BasketMoveScript> ();
	}
	public void LevelUnlock (){
		// All branches load MiniGamesD at normal speed, since Time.timeScale persists across scene
		// loads; a count of 1300 or more hides the round's UI first.
		Time.timeScale = 1f;
		if (MiniGameDOScritp.mapCount == 4) {
			Application.LoadLevel ("MiniGamesD");
		} else if (move1.count >= 1300) {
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
