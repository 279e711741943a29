/*
 * Builds the activity selection screen and records the player's choice. The object named
 * charactermanager picks two distinct characters, two spawn points and two popups from its lists
 * and pairs them by index. Clicking a character stores a number for it and loads the level named
 * by its popup. Static fields keep the unchosen patient, so the next load of this scene shows it
 * again with the same spot and popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using DG.Tweening;

public class SelectionScene : MonoBehaviour {
	
	
	/// <summary>
	/// Static, so the choice survives scene loads; set from the clicked object's name as 1 to 5.
	/// </summary>
	public static int characterSelected = 1;
	/// <summary>
	/// Cleared on the first click so later clicks during the fade do nothing; set again when
	/// characters spawn.
	/// </summary>
	public static  bool flagcanselcharacter= true;
	public List<GameObject> charactersArr ;
	public List<GameObject> characterSelArr ;
	public List<Vector2> SpawnPointsArr ;
	public List<Vector2> SpawnPointsSelArr ;
	public List<GameObject> PopupsArr ;
	public List<GameObject> PopupsSelArr ;
	public GameObject removeAdsbtn;
	/// <summary>
	/// When set before this scene loads, the manager shows the remove-ads button once and clears
	/// the flag.
	/// </summary>
	public static bool showremoveAds = false;
	
	/// <summary>
	/// Index into charactersArr and PopupsArr plus a world position for the unchosen patient; -1
	/// and Vector2.zero mean none is remembered.
	/// </summary>
	static int lastpatienttag  = -1;
	static Vector2 lastpatientpoint  = Vector2.zero ;
	static int lastpatientpopuptag  = -1 ;
	// Use this for initialization
	void Start () {
		Camera.main.aspect = 2f / 3f;
		SpawnCharacters ();
		// Any value but 1, including a missing key read as 0, shows the banner background.
		if (PlayerPrefs.GetInt ("removeads") == 1) {
			GameObject.Find ("admob-banner_bg").GetComponent<SpriteRenderer>().enabled  = false;
		} else {
			GameObject.Find ("admob-banner_bg").GetComponent<SpriteRenderer>().enabled = true;		
		}

	}
	
	
	void SpawnCharacters ()
	{
		if(this.gameObject.name.Equals("charactermanager")){
			if(showremoveAds){
				showremoveAds = false;
				removeAdsbtn.SetActive(true);
			}
			flagcanselcharacter = true;
			characterSelArr = new List<GameObject>();
			SpawnPointsSelArr= new List<Vector2>();
			PopupsSelArr = new List<GameObject>();
			// Repeats until two distinct characters are held, skipping duplicates; a remembered
			// patient is added first and then cleared, so only the second pick is random, drawn
			// from indices 0 to 4.
			do {
				if (lastpatienttag == -1) {
					int number = Random.Range (0, 5);
					GameObject character = charactersArr [number];
					if (!characterSelArr.Contains (character)) {
						characterSelArr.Add(character);
					}
				} else {
					print ("we have a last patient");
					int number = lastpatienttag;
					GameObject character = charactersArr [number];
					if (!characterSelArr.Contains (character)) {
						characterSelArr.Add (character);
					}
					lastpatienttag = -1;
				}
			} while(characterSelArr.Count <= 1);


			// Same scheme for spawn points, drawn from indices 0 to 2; a remembered point is added
			// first.
			do {
				if (lastpatientpoint == Vector2.zero) {
					int randno = UnityEngine.Random.Range (0, 3);
					Vector2 point = SpawnPointsArr [randno];
					if (!SpawnPointsSelArr.Contains (point)) {
						SpawnPointsSelArr.Add (point);
					}
				} else {
					print ("we have last point");
					Vector2 point = lastpatientpoint;
					if (!SpawnPointsSelArr.Contains (point)) {
						SpawnPointsSelArr.Add (point);
					}
					lastpatientpoint = Vector2.zero;
				}
			} while(SpawnPointsSelArr.Count <= 1);

			
			// Same scheme for popups from indices 0 to 4; because each remembered item goes in
			// first, index 0 of all three lists again belongs to the same patient.
			do {
				if (lastpatientpopuptag == -1) {
					int numberp = Random.Range (0, 5);
					GameObject popup = PopupsArr [numberp];
					if (!PopupsSelArr.Contains (popup)) {
						PopupsSelArr.Add (popup);
					}
				} else {
					print ("we have last popup tag");
					int number = lastpatientpopuptag;
					GameObject popup = PopupsArr [number];
					if (!PopupsSelArr.Contains (popup)) {
						PopupsSelArr.Add (popup);
					}
					lastpatientpopuptag = -1;
				}
			} while(PopupsSelArr.Count <= 1);

			// Places the i-th character at the i-th point; points at y 1.08 or higher get order 2
			// and lower points get order 4, so lower characters draw over higher ones.
			for (int i = 0; i < SpawnPointsSelArr.Count; i++) {
				Vector2 point = SpawnPointsSelArr[i];
				GameObject character = characterSelArr[i];
				character.transform.position = 
					new Vector2(point.x,point.y);
				if(point.y >=1.08f){
					character.GetComponent<SpriteRenderer>().sortingOrder = 2;
				}
				else{
					character.GetComponent<SpriteRenderer>().sortingOrder = 4;
				}
			}

			// Parents each popup to its paired character, draws it two orders above and sets its
			// local position to (0.4, 0.7).
			for (int i = 0; i < characterSelArr.Count; i++) {
				GameObject character =characterSelArr[i];
				GameObject popup =PopupsSelArr[i];
				// OnMouseDown reads the popup as child index 1, so each character is expected to
				// have exactly one child before this.
				popup.transform.parent = character.transform;
				popup.GetComponent<SpriteRenderer>().sortingOrder = character.GetComponent<SpriteRenderer>().sortingOrder + 2;
				popup.transform.localPosition = 
					new Vector2(0.4f,0.7f);
			}


		}
	}
	
	void OnMouseDown ()
	{
		if(!flagcanselcharacter){
			return;
		}

		// A name not listed here keeps the previous characterSelected value.
		if (this.gameObject.name.Equals ("activity selection_boy white 1"))
			characterSelected =2;
		if (this.gameObject.name.Equals ("activity selection_girl black 1"))
			characterSelected =3;
		if (this.gameObject.name.Equals ("activity selection_girl white 1"))
			characterSelected =1;
		if (this.gameObject.name.Equals ("activity selection_snowman"))
			characterSelected = 4;
		if (this.gameObject.name.Equals ("activity selection_santa"))
			characterSelected = 5;
		GetComponent<AudioSource>().Play();
		flagcanselcharacter = false;
		// The level to load follows the popup's name, not the character.
		GameObject popup = transform.GetChild(1).gameObject;
		
		if (popup.name.Equals ("soccer ball hit_icon")) {
			AutoFade.LoadLevel ("Level1", 0.5f, 0.5f, Color.black);
		}
		if (popup.name.Equals ("lots of candies_icon")) {
			AutoFade.LoadLevel ("Level2", 0.5f, 0.5f, Color.black);
		}
		if (popup.name.Equals ("toothbrush_icon")) {
			AutoFade.LoadLevel ("Level3", 0.5f, 0.5f, Color.black);
		}
		if (popup.name.Equals ("fell down_icon")) {
			AutoFade.LoadLevel ("Level4", 0.5f, 0.5f, Color.black);
		}
		if (popup.name.Equals ("braces fix_icon")) {
			AutoFade.LoadLevel ("Level5", 0.5f, 0.5f, Color.black);
		}


		// Read from the manager, because this component sits on a clicked character rather than on
		// charactermanager.
		List<GameObject> characterSelArr = GameObject.Find("charactermanager").GetComponent<SelectionScene>().characterSelArr;
		List<GameObject> charactersArr = GameObject.Find("charactermanager").GetComponent<SelectionScene>().charactersArr;
		List<GameObject> PopupsArr = GameObject.Find("charactermanager").GetComponent<SelectionScene>().PopupsArr;
		
		//lastpatient position point
		GameObject lastpatient = null;
		// With two spawned characters, this leaves lastpatient as the one whose name differs from
		// the clicked object.
		for (int i = 0; i < characterSelArr.Count; i++) {
			GameObject character =characterSelArr[i];
			if(!character.name.Equals(this.gameObject.name)){
				lastpatient = character;
			}
		}
		// Position, character index and popup index of the other patient are stored for the next
		// SpawnCharacters call.
		lastpatientpoint = new Vector2(lastpatient.transform.position.x,lastpatient.transform.position.y);
		
		//patient popup and character tag position
		
		for (int i = 0; i < charactersArr.Count; i++) {
			GameObject character =charactersArr[i];
			if(character == lastpatient){
				lastpatienttag = i;
			}
		}
		
		for (int i = 0; i < PopupsArr.Count; i++) {
			GameObject popupchild =PopupsArr[i];
			if(popupchild == lastpatient.transform.GetChild(1).gameObject){
				lastpatientpopuptag= i;
			} 
		}
		print ("last patient name = " + lastpatient.name +
			" patient tag = " + lastpatienttag + " point tag = " + lastpatientpoint + "last patient pouptag = " + lastpatientpopuptag);
		print ("last patient position  = " + lastpatient.transform.position);

	}
	
	
}
