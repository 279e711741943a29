/*
 * Runs a timed whack-a-mole round. Repeating Invoke chains spawn a tappable popup in a random hole
 * every second and a time-bonus popup every six seconds; each popup rises, pauses and sinks
 * through a DOTween sequence. A tap hits the first popup in popupList whose collider contains the
 * touch point, and that popup's name, its prefab index plus one, picks the reward: three kinds add
 * score, one costs time and one adds time. A per-second countdown ends the round by clearing
 * isgameRuning, which stops both spawn chains. It then plays the time-over dialogue, whose tween
 * chain finally calls GameOver.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class HammerMiniGame : MonoBehaviour
{
	/// <summary>
	/// Popup prefabs indexed by kind. GeneratePopups draws index 0 to 3 and GenerateTime always
	/// uses index 4, so at least five entries are needed.
	/// </summary>
	public List<GameObject> gameobjects;
	/// <summary>
	/// Candidate holes. Spawns pick index 0 to 8, so at least nine entries are needed, and each
	/// hole's parent is the tower that gets squeezed and that parents the popup.
	/// </summary>
	public List<GameObject> holesArr;
	/// <summary>
	/// Popups currently on screen; Start replaces the serialized list with an empty one. An entry
	/// leaves it when tapped or when its tween ends at zero scale.
	/// </summary>
	public List<GameObject> popupList;
	public GameObject bombtext;
	public GameObject starparticle;
	public Text timetext;
	public Text scoretext;
	public GameObject finalscore;
	public int timeallowed;
	private int score;
	public GameObject blackbg;
	public GameObject finaldialogue;
	public GameObject finaldialogue2;
	public GameObject donebtn;
	public GameObject clocktextparticle;
	public GameObject scoretextparticle;
	public GameObject bombtextparticle;
	public GameObject hudlayer;
	public GameObject hudlayer_mainmenu;
	public GameObject closebtn;
	public GameObject unlockBack;
	public GameObject unlockFront;
	public GameObject unlockBack1;
	public GameObject unlockFront1;
	public GameObject unlockBack2;
	public GameObject unlockFront2;
	public AudioClip bombSound;
	public AudioClip collectSound;
	public AudioClip btnSound;
	public AudioClip timeCollectSound;
	public GameObject starsearned;
	/// <summary>
	/// Star count read at start, so that GameOver can show how many stars this round added.
	/// </summary>
	private int totalstars;
	public AudioSource timetickSound;
	public AudioSource timeoverSound;
	public GameObject timeoverdialogue;
	public GameObject timeoverclock;

	private void Start()
	{
		totalstars = PlayerPrefs.GetInt("stars", 5);
		// Forces a 2:3 width-to-height view whatever the screen shape.
		Camera.main.aspect = 0.6666667f;
		popupList = new List<GameObject>();
		StartMiniGame();
		if (MiniGameDOScritp.mapCount == 4)
		{
			hudlayer_mainmenu.SetActive(true);
		}
		else
		{
			hudlayer_mainmenu.SetActive(true);
		}

		// The banner backing sprite is hidden only when the removeads preference is 1.
		if (PlayerPrefs.GetInt("removeads") == 1)
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled =
				(false);
		}
		else
		{
			GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled =
				(true);
		}
	}

	private void StartMiniGame()
	{
		// Each of these methods reschedules itself, so these calls only set the first delays:
		// popups after 1 second, clock popups after 6 and countdown ticks after 1.
		Invoke("GeneratePopups", 1f);
		Invoke("GenerateTime", 6f);
		scoretext.GetComponent<Text>().text = (score.ToString());
		timetext.GetComponent<Text>().text = (timeallowed.ToString());
		Invoke("UpdateTime", 1f);
	}

	private void GeneratePopups()
	{
		// Random.Range with int arguments excludes the maximum, so j is 0 to 8. If that hole is
		// filled, getEmptyhole substitutes the first free hole in list order.
		var j = UnityEngine.Random.Range(0, 9);
		var hole = holesArr[j];
		hole = getEmptyhole(hole);
		hole.tag = ("holefilled");

		// i is 0 to 3, choosing one of the first four prefabs.
		var i = UnityEngine.Random.Range(0, 4);

		var popup = Instantiate(gameobjects[i]);
		Vector2 v = hole.transform.position;
		// Starts 0.7 units below the hole so that the rise tween lifts it into view.
		popup.transform.position = new Vector2(v.x, v.y - 0.7f);
		popup.GetComponent<SpriteRenderer>().sortingLayerName = (hole.GetComponent<SpriteRenderer>().sortingLayerName);
		popup.GetComponent<SpriteRenderer>().sortingOrder = (hole.GetComponent<SpriteRenderer>().sortingOrder + 1);


		float time = 0.2f;
		float jump = 1f;
		float wait = 0.0f;


		// wait is how long the popup stays up. Prefab 0 also rises higher (1.1 instead of 1) and
		// is drawn at 95% scale, and prefab 3, whose reward is the bomb, stays up 2 seconds.
		switch (i)
		{
			case 0:
				wait = 1f;
				jump = 1.1f;
				popup.transform.localScale = new Vector3(.95f, .95f, .95f);
				break;
			case 1:
				wait = 1f;
				break;
			case 2:
				wait = 1f;
				break;
			case 3:
				wait = 2f;
				break;
			case 4:
				wait = 1f;
				break;
		}

		// The name encodes the reward type that Touchbegan parses: prefab index 0 becomes "1", and
		// so on up to "5" for the clock prefab.
		popup.name = ((i + 1).ToString());
		// Rise by jump over 0.2 seconds, hold for wait seconds (a relative move of zero), sink
		// back, then snap to zero scale, for example 0.2 + 1 + 0.2 = 1.4 seconds for prefab 1.
		// DestroyPopup finds expired popups by their zero scale, so the last step is what marks
		// this one for removal.
		var sequenceOut = DOTween.Sequence().OnComplete(DestroyPopup);
		sequenceOut.Append(popup.transform.DOLocalMoveY(jump, time).SetRelative());
		sequenceOut.Append(popup.transform.DOLocalMoveY(0, wait).SetRelative());
		sequenceOut.Append(popup.transform.DOLocalMoveY(-jump, time).SetRelative());
		sequenceOut.Append(popup.transform.DOScale(0f, 0));
		popupList.Add(popup);

		popup.AddComponent<BoxCollider2D>();

		var tower = hole.transform.parent;
		// Squeezes the tower horizontally while it holds a popup; DestroyPopup and Touchbegan
		// scale it back to 1.
		tower.DOScaleX(0.95f, 0.1f);
		popup.transform.parent = tower;


		// Rescheduling stops once showClockDilogue clears isgameRuning.
		if (isgameRuning)
		{
			Invoke("GeneratePopups", 1f);
		}
	}

	/// <summary>
	/// Same spawn steps as GeneratePopups, but always with prefab 4, the clock popup named "5", on
	/// a 6-second cycle.
	/// </summary>
	private void GenerateTime()
	{
		var j = UnityEngine.Random.Range(0, 9);
		var hole = holesArr[j];
		hole = getEmptyhole(hole);
		hole.tag = ("holefilled");

		var i = 4;

		var popup = Instantiate(gameobjects[i]);
		Vector2 v = hole.transform.position;
		popup.transform.position = new Vector2(v.x, v.y - 0.7f);
		popup.GetComponent<SpriteRenderer>().sortingLayerName = (hole.GetComponent<SpriteRenderer>().sortingLayerName);
		popup.GetComponent<SpriteRenderer>().sortingOrder = (hole.GetComponent<SpriteRenderer>().sortingOrder + 1);


		float time = 0.2f;
		float jump = 1f;
		float wait = 0.0f;


		switch (i)
		{
			case 0:
				wait = 1f;
				jump = 1.1f;
				popup.transform.localScale = new Vector3(.95f, .95f, .95f);
				break;
			case 1:
				wait = 1f;
				break;
			case 2:
				wait = 1f;
				break;
			case 3:
				wait = 2f;
				break;
			case 4:
				wait = 1f;
				break;
		}

		popup.name = ((i + 1).ToString());
		var sequenceOut = DOTween.Sequence().OnComplete(DestroyPopup);
		sequenceOut.Append(popup.transform.DOLocalMoveY(jump, time).SetRelative());
		sequenceOut.Append(popup.transform.DOLocalMoveY(0, wait).SetRelative());
		sequenceOut.Append(popup.transform.DOLocalMoveY(-jump, time).SetRelative());
		sequenceOut.Append(popup.transform.DOScale(0f, 0));
		popupList.Add(popup);

		popup.AddComponent<BoxCollider2D>();

		var tower = hole.transform.parent;
		tower.DOScaleX(0.95f, 0.1f);
		popup.transform.parent = tower;


		if (isgameRuning)
		{
			Invoke("GenerateTime", 6f);
		}
	}

	/// <summary>
	/// Returns the given hole unless it is tagged holefilled. In that case it scans holesArr from
	/// the start and returns the first hole with any other tag, or null when every hole is filled.
	/// </summary>
	GameObject getEmptyhole(GameObject hole)
	{
		if (hole.tag == "holefilled")
		{
			print("hole has already a child parent name  = " + hole.transform.parent.gameObject.name);

			for (var j = 0; j < holesArr.Count; j++)
			{
				var h = holesArr[j];

				if (h.tag != "holefilled")
				{
					return h;
				}

				if (j == holesArr.Count - 1)
				{
					print("*****************all holes filled ***********************");
					return null;
				}
			}
		}

		return hole;
	}


	/// <summary>
	/// Runs when any popup's sequence completes and sweeps the whole list. It removes each popup
	/// already at zero scale, restores its tower's width and untags the tower's tower_back child.
	/// </summary>
	private void DestroyPopup()
	{
		print("DestroyPopup");
		for (var i = 0; i < popupList.Count; i++)
		{
			var popup = popupList[i];
			if (popup.transform.localScale == Vector3.zero)
			{
				var tower = popup.transform.parent;
				tower.DOScaleX(1f, 0.2f);
				popup.transform.parent.gameObject.transform.Find("tower_back").gameObject.tag = "Untagged";
				popupList.Remove(popup);
				Destroy(popup);
			}
		}
	}

	private void Update()
	{
		// Unity reports a first touch as mouse button 0, so taps on touch screens also reach
		// Touchbegan.
		if (Input.GetMouseButtonDown(0))
		{
			Touchbegan();
		}

		if (Input.GetMouseButtonUp(0))
		{
			TouchEnded();
		}
	}

	private void Touchbegan()
	{
		print("began ********");
		// ScreenToWorldPoint keeps the camera's depth in z; zeroing it puts the point in the plane
		// of the 2D collider bounds so that Contains can match.
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		pos.z = 0;

		for (var i = 0; i < popupList.Count; i++)
		{
			var popup = popupList[i];

			// Only the first popup hit is handled; the break ends the loop right after the list is
			// changed.
			if (popup.GetComponent<BoxCollider2D>().bounds.Contains(pos))
			{
				var tower = (popup.transform.parent).gameObject;
				tower.transform.DOScaleX(1f, 0.1f);
				tower.transform.Find("tower_back").gameObject.tag = "Untagged";
				GeneratReward(int.Parse(popup.name), popup.transform.position);
				popupList.Remove(popup);
				Destroy(popup);
				print("object destroyed ********");
				break;
			}
		}
	}

	private void TouchEnded()
	{
		print("ended ********");
	}

	private void TouchMoved()
	{
	}

	/// <summary>
	/// Reward types 1 to 3 add 10 points each with differently coloured star bursts, 4 costs 5
	/// seconds with a shake and a bomb label, and 5 adds 3 seconds. Every type then goes through
	/// GiveStars.
	/// </summary>
	private void GeneratReward(int rewardType, Vector2 point)
	{
		if (rewardType == 1)
		{
			ShowStarParticle(point, new Color(0.859375f, 0.734375f, 0.046875f), new Color(0.859375f, 0.734375f, 0.046875f));
			PlaySound(collectSound);
			score = (score + 10);
			setScore(score);
			ShowTextParticle(scoretextparticle, point);
		}
		else if (rewardType == 2)
		{
			PlaySound(collectSound);
			ShowStarParticle(point, new Color(201f / 255, 21f / 255, 202f / 255), new Color(201f / 255, 21f / 255, 202f / 255));
			score = (score + 10);
			setScore(score);
			ShowTextParticle(scoretextparticle, point);
		}
		else if (rewardType == 3)
		{
			PlaySound(collectSound);
			ShowStarParticle(point, new Color(226f / 255, 140f / 255, 54f / 255), new Color(226f / 255, 140f / 255, 54f / 255));
			score = (score + 10);
			setScore(score);
			ShowTextParticle(scoretextparticle, point);
		}
		else if (rewardType == 4)
		{
			PlaySound(bombSound);
			var t = Instantiate(bombtext, point, Quaternion.identity);
			t.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			t.GetComponent<SpriteRenderer>().sortingLayerName = "towerfront";
			t.GetComponent<SpriteRenderer>().sortingOrder = 5;
			var sequenceIn = DOTween.Sequence();
			sequenceIn
				.Append(t.transform.DOScale(1f, 0.2f))
				.Append(t.transform.DOScale(1f, 0.2f))
				.Append(t.transform.DOScale(0f, 0));
			Destroy(t, 0.4f);
			Camera.main.transform.DOShakePosition(0.2f, 0.1f, 10, 0, false, true);
			// Time never drops below zero: 7 seconds becomes 2 and 4 becomes 0, after which the
			// next UpdateTime tick ends the round.
			if (timeallowed > 5)
			{
				timeallowed = (timeallowed - 5);
				timetext.GetComponent<Text>().text = (timeallowed.ToString());
			}
			else
			{
				timeallowed = 0;
				timetext.GetComponent<Text>().text = (timeallowed.ToString());
			}

			ShowTextParticle(bombtextparticle, point);
		}
		else if (rewardType == 5)
		{
			PlaySound(timeCollectSound);
			timeallowed = (timeallowed + 3);
			timetext.GetComponent<Text>().text = (timeallowed.ToString());
			ShowTextParticle(clocktextparticle, point);
		}

		GiveStars();
	}

	/// <summary>
	/// Awards at most one star per call when score reaches scorecheck, then raises the threshold by
	/// 50. Each hit adds 10, so the score lands on every multiple of 50: going from 40 to 50 awards
	/// a star and moves the threshold to 100. The new total is saved at once.
	/// </summary>
	void GiveStars()
	{
		bool updatestars = false;

		if (score >= scorecheck)
		{
			updatestars = true;
			scorecheck += 50;
		}

		if (updatestars)
		{
			updatestars = false;
			Debug.Log("updating stars");
			int star = PlayerPrefs.GetInt("stars", 5);
			star++;
			PlayerPrefs.SetInt("stars", star);
			PlayerPrefs.Save();
		}
	}

	void ShowStarParticle(Vector2 point, Color start, Color end)
	{
		var t = Instantiate(starparticle, point, Quaternion.identity);
		t.GetComponent<Renderer>().sortingLayerName = "towerfront";
		t.GetComponent<Renderer>().sortingOrder = 5;
		t.GetComponent<ParticleSystem>().startColor = start;
		t.GetComponent<ParticleSystem>().startColor = end;
		Destroy(t, 1f);
	}

	/// <summary>
	/// The label rises 0.5 units over 0.5 seconds and is destroyed when that move ends.
	/// </summary>
	private void ShowTextParticle(GameObject text, Vector2 point)
	{
		var t = Instantiate(text, point, Quaternion.identity);
		t.GetComponent<SpriteRenderer>().sortingLayerName = "towerfront";
		t.GetComponent<SpriteRenderer>().sortingOrder = 5;
		var sequenceIn = DOTween.Sequence();
		sequenceIn
			.Append(t.transform.DOMoveY(0.5f, 0.5f).SetRelative());
		Destroy(t, 0.5f);
	}

	/// <summary>
	/// Every sound effect goes through the first AudioSource on this object, so a new clip cuts off
	/// the one playing.
	/// </summary>
	void PlaySound(AudioClip clip)
	{
		GetComponent<AudioSource>().clip = (clip);
		GetComponent<AudioSource>().Play();
	}

	public void GotoMinigameDialogue()
	{
		PlaySound(btnSound);
		Application.LoadLevel("MiniGamesD");
	}

	/// <summary>
	/// Self-scheduling one-second countdown that plays the tick sound once 10 or fewer seconds
	/// remain. At 1, a tick drops the time to 0 and shows the time-over dialogue instead of
	/// rescheduling, and if a bomb already set it to 0, the else branch does the same.
	/// </summary>
	private void UpdateTime()
	{
		if (timeallowed > 0)
		{
			timeallowed--;

			if (timeallowed <= 10)
			{
				timetickSound.GetComponent<AudioSource>().Play();
			}

			timetext.GetComponent<Text>().text = (timeallowed.ToString());
			if (timeallowed > 0)
			{
				Invoke("UpdateTime", 1f);
			}
			else
			{
				showClockDilogue();

			}
		}
		else
		{
			showClockDilogue();

		}
	}

	/// <summary>
	/// Called from the time-over dialogue's close tween. Outside map 4 the result depends on score
	/// against targetScore, while on map 4 the second dialogue shows the score. starsGained is the
	/// saved star total minus the value read in Start, and it is shown only when positive.
	/// </summary>
	void GameOver()
	{
		if (PlayerPrefs.GetInt("removeads") != 1)
		{
			GameObject.Find("AdmobInterstialLoader").SendMessage("ShowInterstitial");
		}

		if (MiniGameDOScritp.mapCount != 4)
		{
			if (score >= targetScore)
			{
				PlayerWins();
			}
			else
			{
				PlayerLoses();
			}
		}
		else
		{
			finaldialogue2.SetActive(true);
			finalscore.SetActive(true);
			finalscore.GetComponent<Text>().text = (score.ToString());
			blackbg.SetActive(true);
		}

		int starsGained = PlayerPrefs.GetInt("stars", 5) - totalstars;
		if (starsGained > 0)
		{
			starsearned.GetComponent<Text>().text = ("+" + starsGained.ToString());
		}
	}

	/// <summary>
	/// Popups already up keep animating; clearing the flag only stops the spawn chains at their
	/// next run.
	/// </summary>
	void showClockDilogue()
	{
		blackbg.SetActive(true);
		timeoverdialogue.transform.DOScale(Vector3.one, 0.5f).OnComplete(PlayGameoverSound);
		isgameRuning = false;
	}

	public bool isgameRuning = true;

	void PlayGameoverSound()
	{
		timeoverSound.Play();
		var clockSwing = DOTween.Sequence();
		// The clock tilts to +8 degrees, swings to -8 with six loops of that tween, and is then
		// reset upright.
		clockSwing.Append(timeoverclock.transform.DORotate(new Vector3(0, 0, 8), 0.06f)).Append(timeoverclock.transform.DORotate(new Vector3(0, 0, -8), 0.06f).SetLoops(6)).OnComplete(ClockStartRotatation);

		var dialogClose = DOTween.Sequence();
		// At the same time, the dialogue waits 1 second, shrinks over 0.5 seconds and then calls
		// GameOver.
		dialogClose.AppendInterval(1f).Append(timeoverdialogue.transform.DOScale(Vector3.zero, 0.5f).OnComplete(GameOver));
	}

	void ClockStartRotatation()
	{
		timeoverclock.transform.rotation = Quaternion.identity;
	}

	void setScore(int score)
	{
		scoretext.GetComponent<Text>().text = (score.ToString());
	}

	private void PlayerWins()
	{
		donebtn.SetActive(true);
		blackbg.SetActive(true);
		finalscore.SetActive(true);
		finalscore.GetComponent<Text>().text = (score.ToString());
		finaldialogue.gameObject.SetActive(true);
	}

	private void PlayerLoses()
	{
		donebtn.SetActive(true);
		blackbg.SetActive(true);
		finalscore.SetActive(true);
		finalscore.GetComponent<Text>().text = (score.ToString());
		finaldialogue.gameObject.SetActive(true);
	}

	/// <summary>
	/// Score that GameOver and LevelUnlock compare the int score against on maps other than 4.
	/// </summary>
	public float targetScore = 500;
	/// <summary>
	/// Next score at which GiveStars awards a star; it starts at 50 and rises by 50 with each
	/// award.
	/// </summary>
	private int scorecheck = 50;

	/// <summary>
	/// Every branch loads MiniGamesD; only a win outside map 4 first restores the time scale and
	/// hides the Success object and the result widgets.
	/// </summary>
	public void LevelUnlock()
	{
		if (MiniGameDOScritp.mapCount == 4)
		{
			Application.LoadLevel("MiniGamesD");
		}
		else
			if (score >= targetScore)
		{
			Time.timeScale = 1;
			GameObject.Find("Success").SetActive(false);
			finaldialogue.gameObject.SetActive(false);
			finalscore.SetActive(false);
			closebtn.SetActive(false);
			donebtn.SetActive(false);
			Application.LoadLevel("MiniGamesD");
		}
		else
		{
			Application.LoadLevel("MiniGamesD");
		}
	}

	public void CloseStarsDilogue()
	{
		// Hides the stars-earned label by scaling it to zero instead of deactivating it.
		starsearned.transform.localScale = Vector2.zero;
	}
}
