/*
 * Runs a timed lane-dodging mini game in which the player car switches between three lanes on
 * taps, while traffic cars and time pickups spawn at lane points and are tweened downward. Start
 * reads the saved star count and builds the scene, and several Invoke-driven loops then run side
 * by side: traffic spawning, a one-second countdown, a score tick every 0.1 seconds and a time
 * pickup every 9 seconds. Each frame, Update scrolls the background, handles taps and checks
 * overlaps: hitting a car costs 3 seconds and collecting a pickup adds 5. When the countdown ends,
 * isgameRuning goes false, which stops the loops, and a dialogue sequence leads to GameOver, which
 * shows the result and any stars earned.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarRacingMiniGame : MonoBehaviour {
	public GameObject background;
	public Sprite hudlayersprite;
	public Sprite hudlayer_mainmenu_sprt;
	public Sprite playercarsprt;
	public List<Sprite> CarSpritesArr;
	public List<Vector2> CarSpawnPointArr;
	public List<CCSprite> CarsArr;
	CCSprite playercar;
	public Text timetext;
	public Text scoretext;
	/// <summary>
	/// Rises by one every 0.1 seconds while the game runs (about 10 points per second) and is
	/// compared with targetScore at game end.
	/// </summary>
	int score = 0;
	public GameObject blackbg;
	public GameObject finaldialogue;
	public GameObject finaldialogue2;
	public GameObject donebtn;
	public GameObject finalscore;
	public Sprite timeparticle;
	public GameObject closebtn;
	public GameObject unlockBack;
	public GameObject unlockFront;
	public GameObject unlockBack1;
	public GameObject unlockFront1;
	public GameObject unlockBack2;
	public GameObject unlockFront2;
	public AudioSource CarHornSound;
	public AudioSource CareTurnSound;
	public AudioSource CarDamageSound;
	public GameObject starsearned;
	/// <summary>
	/// Star count read at Start; GameOver subtracts it from the saved count to find the stars
	/// earned in this session.
	/// </summary>
	int totalstars;
	public AudioSource timetickSound;
	public AudioSource timeoverSound;
	public GameObject timeoverdialogue;
	public  GameObject timeoverclock;
	public Sprite timeSprite;
	List<CCSprite> timeArr;
	public AudioSource timecollectSound;
	public Sprite timecollectpartSprt;
    public float scrollspeed = 0.5f;
	bool flagscrolling = true;
	float carsspawntime = 1.5f;
	/// <summary>
	/// Cleared only by showClockDilogue; Update, setScore, SpawnTime and the traffic rescheduling
	/// all check it.
	/// </summary>
	bool isgameRuning = true;
	/// <summary>
	/// Blocks a new lane change until the 0.2 second move tween completes and CarMoveCompleted sets
	/// it back.
	/// </summary>
	bool canturn = true;
	public int timeallowed = 45;
	public float targetScore = 300f;
	/// <summary>
	/// Next score at which a star is awarded; it starts at 100 and rises by 100 each time it is
	/// reached, so stars come at 100, 200, 300 and so on.
	/// </summary>
	int scorecheck = 100;
	void Start(){
		// Defaults to 5 when no stars have been saved.
		totalstars = PlayerPrefs.GetInt ("stars",5);
		CreateScene ();
	}
	public void CreateScene(){
		// Forces a 2:3 aspect ratio on the main camera whatever the screen shape.
		Camera.main.aspect = 2f/3f;
		playercar = new CCSprite (playercarsprt);
		playercar.setPosition (new Vector2 (0f,-3.47f));
		playercar.setName ("playercar");
		playercar.setTouchEnable (true);
		playercar.mobject.GetComponent<SpriteRenderer> ().sortingLayerName = "dialoguelayer";
		CCSprite hudlayer;
		// Only the HUD sprite depends on mapCount; both variants sit at the same position.
		if (MiniGameDOScritp.mapCount == 4) {
			hudlayer = new CCSprite (hudlayer_mainmenu_sprt);
			hudlayer.setPosition (new Vector2 (0, 3.88f));
		}
		else {
			hudlayer = new CCSprite (hudlayersprite);
			hudlayer.setPosition (new Vector2 (0, 3.88f));
		}
		hudlayer.setName ("hudlayer");
		hudlayer.mobject.GetComponent<SpriteRenderer> ().sortingLayerName = "dialoguelayer";
		// The lists must exist before StartMinigame, because the spawn and collision code reads
		// them.
		CarsArr = new List<CCSprite> ();
		timeArr = new List<CCSprite> ();
		StartMinigame ();
	}
	/// <summary>
	/// Starts independent loops: the first car after carsspawntime (1.5 s), the first clock tick
	/// after 1 s and the first pickup after 9 s, while setScore runs at once and reschedules
	/// itself.
	/// </summary>
	void StartMinigame(){
		timetext.GetComponent<Text> ().text = timeallowed.ToString ();
		Invoke ("GenerateCarsTraffic", carsspawntime);
		Invoke ("UpdateTime",1);
		setScore ();
		Invoke ("SpawnTime",9);
	}
	void SpawnTime(){
		if (!isgameRuning) {
			return;
		}
		// The integer Random.Range excludes its maximum, so this gives 0 to 2 and only the first
		// three spawn points are used.
		int indx = Random.Range(0,3);
		Vector2 position = CarSpawnPointArr[indx];
		CCSprite timeSpawn = new CCSprite (timeSprite);
		timeSpawn.setName (timeSprite.name) ;
		timeSpawn.setPosition (position);
		float targetpositionY = -14f;
		float movetimeInSeconds = 4;
		// SetRelative makes this a move 14 units down from the spawn point over 4 seconds; on
		// completion DestroyCars sweeps CarsArr.
		timeSpawn.setAction (timeSpawn.mobject.transform.DOMoveY (targetpositionY, movetimeInSeconds).SetRelative (true).OnComplete(DestroyCars));
		timeSpawn.setTouchEnable (true);
		timeArr.Add (timeSpawn);
		// Rescheduled before the overlap check, so the return below ends only this call and not
		// the 9 second cycle.
		Invoke ("SpawnTime", 9);
		// Any pickup that overlaps a car is moved 2 units above it, e.g. a car at (1.7, 3) puts
		// the pickup at (1.7, 5); handling stops at the first overlap found.
		for (int i = 0; i < CarsArr.Count; i++) {
			CCSprite carr = CarsArr [i];
			for (int a = 0; a < timeArr.Count; a++) {
				CCSprite timee = timeArr [a];
				if (carr.mobject.GetComponent<BoxCollider2D>() != null && timee.mobject.GetComponent<BoxCollider2D>() != null) {
					if (carr.mobject.GetComponent<BoxCollider2D> ().bounds.Intersects (timee.mobject.GetComponent<BoxCollider2D> ().bounds)) {
						Vector2 carrPostion = carr.getPosition ();
						timee.setPosition (new Vector2 (carrPostion.x,carrPostion.y+2));
						Debug.Log ("time paritcle old position ="+carrPostion);
						Debug.Log ("time paritcle new position ="+new Vector2 (carrPostion.x,carrPostion.y+2));
						return;
					}
				}
			}
		}
	}
	void GenerateCarsTraffic(){
		// Picks from 0 to 3, so CarSpritesArr needs at least four sprites.
		int indx = Random.Range(0,4);
		Sprite carsprite = CarSpritesArr [indx];
		int indy = Random.Range (0, 3);
		Vector2 position = CarSpawnPointArr [indy];
		CCSprite carspawn = new CCSprite (carsprite);
		carspawn.setName (carsprite.name);
		carspawn.setPosition (position);
		float targetpositionY = -14f;
		int movetimeInSeconds = Random.Range (1, 49);
		// The random value is overwritten, so every car takes 4 seconds to travel.
		movetimeInSeconds = 4;
		carspawn.setAction (carspawn.mobject.transform.DOMoveY (targetpositionY, movetimeInSeconds).SetRelative (true).OnComplete(DestroyCars));
		carspawn.setTouchEnable (true);
		CarsArr.Add (carspawn);
		// If the game ends while a call is pending, that call still spawns one car but does not
		// reschedule.
		if (isgameRuning) {
			Invoke ("GenerateCarsTraffic",carsspawntime);	
		} 
	}
	/// <summary>
	/// Runs from every car's and pickup's tween completion, not only its own. It scans all cars
	/// backwards so removals don't shift unvisited entries, and deletes every car at or below y =
	/// -6.99.
	/// </summary>
	void DestroyCars(){
		for (int i=CarsArr.Count - 1; i >= 0; i--) {
			CCSprite carr = CarsArr [i];
				if (carr.mobject.transform.position.y <= -6.99f) {
					CarsArr.Remove (carr);
					Destroy (carr.mobject);
				} 
		}
	}
	void Update () {
		if (!isgameRuning) {
			return;
		}
		ScrollBackground ();
		if (Input.GetMouseButtonDown(0)) {
			Touchbegan ();
		}
		if (Input.GetMouseButtonUp(0)) {
			TouchEnded ();
		}
		CarsCollide ();
	}
	void ScrollBackground(){
		if (flagscrolling) {
			// Uses the absolute Time.time, so changing scrollspeed rescales the whole offset
			// rather than only later movement.
			Vector2 offset = new Vector2 (0, Time.time * scrollspeed);
			background.GetComponent<Renderer> ().material.mainTextureOffset = offset;
		}
	}
	void Touchbegan(){
		print ("began ********");
		CarControl ();
	}
	void CarControl(){
		
		// Only which side of the player car the tap falls on matters; z is zeroed for the world
		// comparison.
		Vector3 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		wp.z = 0;
		if (canturn) {
			// Lanes sit at -1.7, 0 and 1.7. A move is allowed only if its result stays within
			// bounds, e.g. at x = 1.7 a right tap would give 3.4, so it is ignored.
			float laneStep = 1.7f;
			float rightBounds = 1.7f;
			float leftBounds = -1.7f;
			if (wp.x > playercar.mobject.transform.position.x) {
				if (playercar.mobject.transform.position.x + laneStep <= rightBounds) {	
					playercar.mobject.transform.DOMoveX (laneStep, 0.2f).OnComplete (CarMoveCompleted).SetRelative (true);
					CareTurnSound.Play ();
					canturn = false;
					// Tilts the car 15 degrees during the 0.2 s move, then snaps back with a
					// zero-length rotation.
					Sequence sequence = DOTween.Sequence ();
					sequence.Append (playercar.mobject.transform.DORotate (new Vector3 (0, 0, -15), 0.2f)).Append (playercar.mobject.transform.DORotate (new Vector3 (0, 0, 0), 0));
				}
			} else {
				if (playercar.mobject.transform.position.x - laneStep >= leftBounds) {
					playercar.mobject.transform.DOMoveX (-laneStep, 0.2f).OnComplete (CarMoveCompleted).SetRelative (true);
					CareTurnSound.Play ();
					canturn = false;
					Sequence sequence = DOTween.Sequence ();
					sequence.Append (playercar.mobject.transform.DORotate (new Vector3 (0, 0, 15), 0.2f)).Append (playercar.mobject.transform.DORotate (new Vector3 (0, 0, 0), 0));
				}
			}
		}
	}
	void TouchMoved(){
	}
	void TouchEnded(){
		print ("ended ********");
	}
	void CarMoveCompleted(){
		canturn = true;
	}
	/// <summary>
	/// Checks enabled cars against the player's collider; setTouchEnable(false) marks a car as
	/// handled so each one penalizes only once.
	/// </summary>
	void CarsCollide(){
		for (int i = 0; i < CarsArr.Count; i++) {
			CCSprite carr = CarsArr [i];
			if (carr != null && carr.isTouchEnable ()) {
				if (carr.mobject.GetComponent<BoxCollider2D> ().bounds.Intersects (playercar.mobject.GetComponent<BoxCollider2D> ().bounds)) {
					carr.setTouchEnable (false);
					Sequence sequence = DOTween.Sequence ();
					// Blink pattern: each instant alpha change is followed by a 0.125 s hold,
					// giving four off/on cycles that last 1 second in total.
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 0, 0.125f));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0));
					sequence.Append (DOTween.ToAlpha (() => playercar.mobject.GetComponent<SpriteRenderer> ().color, x => playercar.mobject.GetComponent<SpriteRenderer> ().color = x, 1, 0.125f));
					playercar.setAction (sequence);
					CarDamageSound.Play ();
					CarHornSound.Play ();
					// Can take the clock to zero or below, e.g. from 2 to -1; the next UpdateTime
					// then goes straight to its else branch and ends the game.
					timeallowed -= 3;
					timetext.GetComponent <Text>().text = timeallowed.ToString();
					CCSprite timeDamage = new CCSprite (timeparticle);
					timeDamage.setPosition (carr.mobject.transform.position);
					// Removed after 0.7 s, matching the length of its upward drift.
					Destroy (timeDamage.mobject, 0.7f);
					timeDamage.setName ("timeparticle");
					timeDamage.setAction (timeDamage.mobject.transform.DOMoveY (0.5f, 0.7f).SetRelative (true));
				}
			} 
		}
		for (int a = 0; a < timeArr.Count; a++) {
			CCSprite time = timeArr [a];
			if (time != null && time.isTouchEnable ()) {
				if (time.mobject.GetComponent<BoxCollider2D> ().bounds.Intersects (playercar.mobject.GetComponent<BoxCollider2D> ().bounds)) {
					time.setTouchEnable (false);
					// Collecting a pickup adds 5 seconds; setTouchEnable(false) keeps it from
					// counting twice.
					timeallowed += 5;
					timetext.GetComponent <Text>().text = timeallowed.ToString();
					CCSprite collectParticle = new CCSprite (timecollectpartSprt);
					collectParticle.setPosition (playercar.mobject.transform.position);
					Destroy (collectParticle.mobject, 0.7f);
					collectParticle.setName ("timecollectparticle");
					collectParticle.setAction (collectParticle.mobject.transform.DOMoveY (0.5f, 0.7f).SetRelative (true));
					collectParticle.mobject.GetComponent<SpriteRenderer> ().sortingLayerName = "towerbg";
					Sequence sequence = DOTween.Sequence ();
					// Pops the pickup up to 1.2 scale, then hides it at zero scale; the object
					// itself is kept.
					sequence.Append (time.mobject.transform.DOScale (new Vector3(1.2f,1.2f,1.2f), 0.2f)).Append(time.mobject.transform.DOScale (Vector3.zero, 0));
					time.setAction (sequence);
					timecollectSound.Play ();
				}
			} 
		}
	}
	/// <summary>
	/// Ticks once per second while time remains, and plays the tick sound once 10 or fewer seconds
	/// are left. At 1, the value drops to 0, the text shows 0 and the dialogue opens instead of
	/// another tick.
	/// </summary>
	void UpdateTime(){
		if(timeallowed>0){
			timeallowed -= 1;
			if (timeallowed <= 10) {
				timetickSound.GetComponent<AudioSource> ().Play ();
			}
			timetext.GetComponent <Text>().text = timeallowed.ToString();
			if(timeallowed>0){
				Invoke ("UpdateTime",1);
			}
			else {
				showClockDilogue ();
			}
		}
		else {
			showClockDilogue ();
		}
	}
	/// <summary>
	/// Runs every 0.1 s until the game stops, and checks for a star on each tick.
	/// </summary>
	void setScore(){
		if (isgameRuning) {
			score += 1;
			scoretext.GetComponent <Text>().text = score.ToString ();
			Invoke ("setScore",0.1f);
			GiveStars ();
		}
	}
	/// <summary>
	/// Score grows by 1 per call, so no threshold can be skipped and at most one star is saved per
	/// call, written straight to PlayerPrefs.
	/// </summary>
	void GiveStars(){
		bool canupdate = false;
		if(score>=scorecheck){
			canupdate = true;
			scorecheck += 100;
		}
		if (canupdate) {
			canupdate = false;
			Debug.Log ("updating stars");
			int starsPrefs = PlayerPrefs.GetInt ("stars",5);
			starsPrefs++;
			PlayerPrefs.SetInt ("stars", starsPrefs);
			PlayerPrefs.Save ();
		}

	}

	/// <summary>
	/// Stops the loops at once, then scales the dialogue up over 0.5 s before the game-over sound
	/// and clock animation start.
	/// </summary>
	void showClockDilogue(){
		blackbg.SetActive(true);
		timeoverdialogue.transform.DOScale (Vector3.one, 0.5f).OnComplete (PlayGameoverSound);
		isgameRuning = false;
	}
	/// <summary>
	/// Reached when the time-over dialogue finishes shrinking. Unless removeads is saved as 1, it
	/// sends ShowInterstitial to the scene object named AdmobInterstialLoader.
	/// </summary>
	void GameOver(){
		if(PlayerPrefs.GetInt("removeads")!=1)
		{
			GameObject.Find("AdmobInterstialLoader").SendMessage("ShowInterstitial");
		}

		// Outside mapCount 4, the result depends on score >= targetScore; at mapCount 4 only the
		// score dialogue is shown.
		if (MiniGameDOScritp.mapCount != 4) {
			if(score>= targetScore){
				PlayerWins();
			}
			else{
				PlayerLoses();	
			}
		}
		else {
			finaldialogue2.SetActive (true);
			finalscore.SetActive (true);
			finalscore.GetComponent<Text> ().text = score.ToString ();
			blackbg.SetActive(true);
		}
		// Kills the remaining movement tweens so cars and pickups freeze behind the dialogue.
		for(int i=0;i<CarsArr.Count;i++){
			CCSprite carr = CarsArr [i];
			carr.action.Kill ();
		}
		for(int i=0;i<timeArr.Count;i++){
			CCSprite time = timeArr [i];
			time.action.Kill ();
		}
		// E.g. starting with 5 stars and reaching a score of 250 awards stars at 100 and 200, so 7
		// - 5 shows "+2".
		int starsCount = PlayerPrefs.GetInt ("stars",5)-totalstars;
		if (starsCount > 0) {
			
			starsearned.GetComponent <Text> ().text = "+"+starsCount.ToString();
		}
	}
	/// <summary>
	/// The clock swings to +8 degrees, then to -8 six times, and ClockStartRotatation resets it
	/// afterwards. Separately, the dialogue holds for 1 second, then shrinks over 0.5 s and calls
	/// GameOver.
	/// </summary>
	void PlayGameoverSound(){
		timeoverSound.Play ();
		Sequence clockSwing = DOTween.Sequence ();
		clockSwing.Append (timeoverclock.transform.DORotate (new Vector3 (0, 0, 8), 0.06f)).Append (timeoverclock.transform.DORotate (new Vector3 (0, 0, -8), 0.06f).SetLoops (6, LoopType.Restart));
		clockSwing.OnComplete (ClockStartRotatation);
		Sequence dialogClose = DOTween.Sequence ();
		dialogClose.AppendInterval (1);
		dialogClose.Append (timeoverdialogue.transform.DOScale (Vector3.zero, 0.5f).OnComplete (GameOver));
	}
	void ClockStartRotatation(){
		timeoverclock.transform.rotation = Quaternion.identity;
	}
	void PlayerWins(){
		donebtn.SetActive(true);
		blackbg.SetActive(true);
		finalscore.SetActive (true);
		finalscore.GetComponent<Text> ().text = score.ToString ();
		finaldialogue.SetActive(true);

	}
	void PlayerLoses(){
		donebtn.SetActive(true);
		blackbg.SetActive(true);
		finalscore.SetActive (true);
		finalscore.GetComponent<Text> ().text = score.ToString ();
		finaldialogue.SetActive(true);
	}
	/// <summary>
	/// Every branch loads MiniGamesD; on a win it first resets timeScale and hides the result UI.
	/// </summary>
	public void LevelUnlock(){
		if (MiniGameDOScritp.mapCount == 4) {
			Application.LoadLevel ("MiniGamesD");
		}
		else {
			if(score >= targetScore){
				Time.timeScale = 1;
				finaldialogue.SetActive (false);
				finalscore.SetActive (false);
				closebtn.SetActive (false);
				donebtn.SetActive (false);
      
				Application.LoadLevel ("MiniGamesD");
			}
			else {
				Application.LoadLevel ("MiniGamesD");
			}
		}
	}
	/// <summary>
	/// Hides the stars text by scaling it to zero instead of deactivating it.
	/// </summary>
	public void CloseStarsDilogue(){
		starsearned.transform.localScale = Vector2.zero;
	}

		
}
