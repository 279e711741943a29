/*
 * Runs a braces-fitting sequence by putting the same component on several scene objects, each of
 * which branches on its own name or tag when a 2D trigger fires. Cream drops grow in steps until
 * they are full. A hit on the braces panel swaps the tools out for the braces tray. Each placed
 * brace adds to a shared counter, and at twelve the stage ends and the minigame icon is enabled.
 * DOTween completion callbacks chain each next step, and ShowBraces applies the chosen sprites and
 * enables the teeth.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BracesFix : MonoBehaviour {
	/// <summary>
	/// Lets a cream drop grow only one step per tween: it is cleared when a grow starts and set
	/// again by ScaleAgain.
	/// </summary>
	private bool doscale = true;
	/// <summary>
	/// Static, so every instance shares the count of filled cream drops, and nothing here resets
	/// it.
	/// </summary>
	public static int creamdropcount = 0;
	public GameObject lowerbrace;
	public GameObject upperbrace;
	public List<GameObject> teethArr;
	public GameObject tools;
	public GameObject bracestray;
	public GameObject bracesindicator;
	public GameObject starparticle;
	public GameObject creamobject;
	/// <summary>
	/// Shared by all brace pieces and set back to zero here once it reaches twelve.
	/// </summary>
	public static int bracescount;
	public GameObject bracesminigameicon;
	public GameObject braceminigame;
	public GameObject bracestohide;
	public GameObject clock;
	// Use this for initialization
	void Start () {
		// Forces a 2:3 camera aspect whatever the screen shape.
		Camera.main.aspect = 2f / 3f;

		if (PlayerPrefs.GetInt ("removeads") == 1) {
			GameObject.Find ("admob-banner_bg").GetComponent<SpriteRenderer> ().enabled = false;
		} else {
			GameObject.Find ("admob-banner_bg").GetComponent<SpriteRenderer> ().enabled = true;
		}
		TraymovesIn ();
	}
	private void TraymovesIn(){
		// Only the object named "tray2" plays its sound and slides in at start.
		if (gameObject.name.Equals ("tray2")) {
			GetComponent<AudioSource> ().Play ();
				transform.DOMove (new Vector3 (-2.54f, -1.54f, 0), 0.5f).SetEase(Ease.Linear);
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if (gameObject.name.Equals ("braces cream_split") && col.gameObject.tag.Equals ("gumcreamedge")) {


			// Example: a drop at scale 0.6 grows to 0.8 on one touch and to 1.0 on the next, which
			// counts it as filled. Touches during the 0.2-second tween are ignored.
			if (gameObject.transform.localScale.x < 1 && doscale) {
				if(!gameObject.GetComponent<SpriteRenderer>().enabled){
					gameObject.GetComponent<SpriteRenderer>().enabled = true;
				}
				Vector3 scale = transform.localScale;
				scale += new Vector3 (0.2f, 0.2f, 0);
				transform.DOScale (scale, 0.2f).SetEase (Ease.Linear).OnComplete(ScaleAgain);
				doscale = false;
				transform.parent.Find ("creamparticle").GetComponent<ParticleSystem> ().enableEmission = true;
				transform.parent.Find ("creamparticle").GetComponent<ParticleSystem> ().Clear ();
				transform.parent.Find ("creamparticle").GetComponent<ParticleSystem> ().Play ();
				// Each step takes a third off the arrow's alpha, so three steps fade it out.
				transform.parent.Find ("arrow").GetComponent<SpriteRenderer> ().color -= new Color (0, 0, 0, 0.333f);
				if (scale.x >= 1) {
					creamdropcount++;
					GameObject star = Instantiate (starparticle, transform.position, Quaternion.identity);
					Destroy (star, 1.0f);
					Destroy (transform.parent.Find("creamparticle").gameObject,1);
				} else {
					GetComponent<AudioSource>().Play();
				}
			}

		}
		if (gameObject.name.Equals ("bracescollider") && col.gameObject.name.Equals ("braces_panel")) {
			print ("start brace minigame");
			col.SendMessage ("Level5TouchEnded");
			// Removing the panel's collider keeps it from starting the braces stage a second time.
			Destroy (col.GetComponent<BoxCollider2D> ());
			tools.transform.DOMove (new Vector3 (0, -5f, 0), 0.5f).SetEase (Ease.Linear);
			bracestray.transform.DOMove (new Vector3 (0, 0, 0), 0.5f).SetEase (Ease.Linear);
			bracestray.GetComponent<AudioSource> ().Play ();
			bracesindicator.SetActive (true);
			Destroy (gameObject,0.5f);
		}
		// A brace reaching a bracecollider removes that target's parent and the cream, shows
		// itself, and drops its collider and rigidbody so it stays in place.
		if (gameObject.tag.Equals ("brace") && col.gameObject.name.Equals ("bracecollider")) {
			Destroy (col.transform.parent.gameObject);
			Destroy (creamobject);
			GetComponent<SpriteRenderer> ().enabled = true;
			GetComponent<AudioSource> ().Play ();
			Destroy (GetComponent<BoxCollider2D> ());
			Destroy (GetComponent<Rigidbody2D> ());
			bracescount++;
			// Twelve covers the six upper and six lower slots that ShowBraces fills.
			if (bracescount >= 12) {
				bracescount = 0;
				bracesminigameicon.GetComponent<BoxCollider2D> ().enabled = true;
				bracesminigameicon.GetComponent<Animator> ().enabled = true;
				tools.transform.DOMove (new Vector3 (0, 0, 0), 0.5f).SetEase (Ease.Linear);
				bracestray.transform.DOMove (new Vector3 (0, -5, 0), 0.5f).SetEase (Ease.Linear).OnComplete(Showstar);
				bracestray.GetComponent<AudioSource> ().Play ();
				GameObject.Find ("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
			}

		}
		if (gameObject.name.Equals ("minigamecollider") && col.gameObject.name.Equals ("bracesminigame_icon")) {
			print ("brace minigame........");
			col.SendMessage ("Level5TouchEnded");
			Destroy (col.GetComponent<BoxCollider2D> ());
			braceminigame.SetActive (true);
			braceminigame.GetComponent<AudioSource> ().Play ();
			Destroy (gameObject,0.3f);
		}
		// Only trigger colliders on "braces" count. The piece loses all its box colliders and its
		// DragScript, so it cannot be dragged again before it is parented to the tray and shrunk.
		if (gameObject.name.Equals ("tray2") && col.gameObject.name.Equals ("braces") && col.isTrigger == true) {
			BoxCollider2D[] colliders;
			colliders = col.gameObject.GetComponents<BoxCollider2D> ();
			foreach (BoxCollider2D c in colliders) {
				Destroy (c);
			}
			Destroy (col.gameObject.GetComponent<DragScript> ());

				col.transform.parent = transform;
		
			col.gameObject.transform.DOScale (0.5f, 0.25f).SetEase (Ease.Linear);
			// Once the piece settles, traygoesout slides the tray away, then
			// ShowStaronminigameicon starts the star and sends TaskCompleted two seconds later.
			col.gameObject.transform.DOLocalMove (new Vector3 (0.75f, 0.32f, 0), 0.25f).SetEase (Ease.Linear).OnComplete (traygoesout);
			GetComponent<AudioSource> ().Play ();
		}
	}
	void traygoesout(){
		GetComponent<AudioSource> ().Play ();
		transform.DOMove (new Vector3 (-7, -1.54f, 0), 0.5f).SetEase (Ease.Linear).OnComplete(ShowStaronminigameicon);
	}
	private void ShowStaronminigameicon(){
		tools.transform.Find ("bracesminigame_icon").gameObject.GetComponent<Staranimation> ().enabled = true;
		// Invoke finds the method by its name string, so this text must match showBaloonParticle
		// exactly.
		Invoke ("showBaloonParticle", 2);
	}
	private void Showstar(){
		tools.transform.Find ("braces_panel").gameObject.GetComponent<Staranimation> ().enabled = true;
	}
	private void ScaleAgain(){
		doscale = true;
	}
	/// <summary>
	/// Needs at least twelve sprites: the first six go to the upper brace children in order, the
	/// next six to the lower ones, and fewer throws an index error. The method then shows both
	/// braces, enables BracesTeethFix on every tooth, hides the placeholder and indicator, shows
	/// the clock and re-enables this object's box colliders.
	/// </summary>
	public void ShowBraces(List<Sprite> spritelist){
		
		int i = 0;
		for (int x = 0; x < 6; x++) {
			GameObject brace = upperbrace.transform.GetChild (x).gameObject;
			brace.GetComponent<SpriteRenderer> ().sprite = spritelist [i];
			i++;
		}
		for (int y = 0; y < 6; y++) {
			GameObject brace = lowerbrace.transform.GetChild (y).gameObject;
			brace.GetComponent<SpriteRenderer> ().sprite = spritelist [i];
			i++;
		}
		lowerbrace.SetActive(true);
		upperbrace.SetActive (true);
		for (int x = 0; x < teethArr.Count; x++) {
			GameObject tooth = teethArr [x];
			tooth.GetComponent<BracesTeethFix> ().enabled = true;
		}
		bracestohide.SetActive (false);
		bracesindicator.SetActive (false);
		clock.SetActive (true);
		BoxCollider2D[] colliders;
		colliders = GetComponents<BoxCollider2D> ();
		foreach (BoxCollider2D c in colliders) {
			c.enabled = true;
		}
	}

	private void showBaloonParticle(){
		GameObject.Find ("taskcompleteparticle").transform.gameObject.SendMessage("TaskCompleted");
	}

}
