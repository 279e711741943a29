/*
 * Drag-and-drop piece for the x-ray minigame: pressing it plays a sound and raises its sorting
 * order, and dragging moves it after the cursor. On release, every tray tooth is tested against
 * every target tooth, and each same-named pair whose target position lies inside the tray tooth's
 * collider is tweened onto the target. A static counter shared by all instances counts finished
 * tweens; at eight it resets, spawns a star effect, and two seconds later closes the minigame and
 * messages other scene objects. If nothing matched, this piece snaps back to where it started.
 */
using UnityEngine;
using DG.Tweening;

public class XrayMinigame : MonoBehaviour {

	public bool isdragging = false;
	public Vector3 startpoint;

	public System.Collections.Generic.List<GameObject> traytoothArr;

	public System.Collections.Generic.List<GameObject> toothArr;

	public GameObject xraymingame;

	/// <summary>
	/// Static, so all instances add to one count; it goes back to 0 after the eighth completed
	/// tween.
	/// </summary>
	static int toothcount = 0;

	public GameObject starparticle;

	void Start () {
		// Forces the main camera to a 2:3 width-to-height aspect.
		Camera.main.aspect = 2f/3f;
		startpoint = this.transform.localPosition;
	}

	void OnMouseDown(){
		this.GetComponent<AudioSource> ().Play ();
		this.isdragging = true;
		this.GetComponent<SpriteRenderer> ().sortingOrder = 15;
	}

	void OnMouseDrag(){
		if (this.isdragging) {
			print ("touchmove");
			Vector3 position = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			position = new Vector3 (position.x ,position.y,10f);
			// Places the piece 0.3 left of and 0.3 above the cursor's world point.
			this.transform.position = new Vector2 (position.x - 0.3f, position.y + 0.3f);
		}
	}

	void OnMouseUp(){

		for (int i = 0; i < traytoothArr.Count; i++) {
			GameObject traytooth = traytoothArr [i];
			for (int j = 0; j < toothArr.Count; j++) {
				GameObject tooth = toothArr [j];
				if (traytooth.GetComponent<BoxCollider2D> () != null) {
					if (traytooth.GetComponent<BoxCollider2D>().bounds.Contains(tooth.transform.position)) {
						if (traytooth.name.Equals (tooth.name)) {
							this.isdragging = false;
							traytooth.GetComponent<SpriteRenderer>().sortingOrder = 3;
							// Removing the collider keeps this tray tooth from matching again on
							// later releases.
							Destroy (traytooth.GetComponent<BoxCollider2D>());
							tooth.GetComponent<AudioSource>().Play();
							// A 0.1-second linear tween; its completion raises the shared counter.
							traytooth.transform.DOMove(tooth.transform.position,0.1f).OnComplete(ToothMoveCompleted).SetEase(Ease.Linear);
						}
					}
				}

			}
		}

		// Still true only if no pair matched, so the piece returns to its start at sorting order
		// 10.
		if (this.isdragging) {
			this.isdragging = false;
			this.transform.localPosition = startpoint;
			this.GetComponent<SpriteRenderer> ().sortingOrder = 10;
		}
	}

	void ToothMoveCompleted() {
		print ("ToothMoveCompleted");
		toothcount++;
		if (toothcount >= 8) {
			toothcount = 0;
			Instantiate(starparticle,new Vector2(0,2),Quaternion.identity);
			Invoke ("XrayminigameCompleted",2);
		}
	}

	void XrayminigameCompleted(){
		print ("MiniGameCompleted .................");

		xraymingame.SetActive (false);
		// Depends on objects found by these names accepting the sent messages.
		GameObject.Find ("collidersmanager").gameObject.SendMessage ("EnableColliders");
		GameObject.Find ("character").transform.Find("brokentooth").SendMessage ("ChangeTooth");
		GameObject.Find ("xray").transform.Find("teeth_skeleton").transform.Find("skeletontooth").GetComponent<SpriteRenderer>().enabled = true;
	}
}
