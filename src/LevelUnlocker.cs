/*
 * On Start, reads the saved "VanPos" key and moves either amb or amb1 to the map point that
 * matches it, flipping the sprite's facing through the sign of localScale.x where needed. It then
 * shows the star total. All the logic runs once, in Start, and the Vector3 fields are the fixed
 * map points it chooses from.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class LevelUnlocker : MonoBehaviour {

	//external Objects
	public GameObject amb;

	private int levelReached1;


	private int savedVanPos;
	private int levelReached2;
	private int levelReached3;
	private int levelReached4;
	private int levelReached5;

	private int levelreachedMiniGames;
	private int levelVanMiniGame;

	private int levelMiniGame2;




	private int level4AfterMiniGame;

	private int level5AfterMiniGame;

	Vector3 pos5 = new Vector3(0.25f,-0.05f,0);

	Vector3 pos4 = new Vector3(-0.57f,-0.69f,0);
	Vector3 PosReturn4 = new Vector3 (0.95f, -1.53f, 0);
	Vector3 pos3 = new Vector3 (1.05f, -1.58f, 0);
	Vector3 PosReturn3 = new Vector3(0.95f,-1.53f,0);

	Vector3 pos1 = new Vector3(0.026f,-3.719f);
	Vector3 posReturn1 = new Vector3 (0.3f, -3.57f, 0);
	Vector3 pos2 = new Vector3(0.82f,-3.28f,0);
	Vector3 posReturn2 = new Vector3 (0.77f, -3.21f, 0);



	Vector3 posMg = new Vector3 (1.33f, -2.37f, 0);
	Vector3 posRMg = new Vector3 (2.56f, -2.32f, 0);

	Vector3 posMiniGame1 = new Vector3 (1.09f, -2.69f, 0);
	Vector3 posMiniGame1R = new Vector3 (1.12f, -2.62f, 0);


	Vector3 posMiniGame2 = new Vector3 (0.58f, -1.46f, 0);
	Vector3 posMiniGame2R = new Vector3 (-0.15f, -1.26f, 0);

	Vector3 posMiniGame3 = new Vector3 (0.28f, -0.65f, 0);

	public Sprite van1,van2;
	public GameObject amb1,amb2;
	public GameObject ambMiniGame;
	public GameObject lockButton2,lockButton3,lockButton4,lockButton5;
	public GameObject miniGmaes2,miniGmaes3;
	public GameObject miniGameButton;
	public GameObject arrow;

	public List<GameObject> Levellocklist;
	public Text totalstars;

	// Use this for initialization
	void Start () {



		// A missing "VanPos" key reads as 0, which matches no branch, so the ambulance stays where
		// the scene placed it.
		savedVanPos = PlayerPrefs.GetInt ("VanPos");
		//get the ambulance to map scene at what level the ambulance has stopped the lst tym
		//for example at level 1
		if (savedVanPos == 2) {
			amb.transform.position = pos2;			
		}	else if(savedVanPos == 13){
				amb.transform.position = posMiniGame1;
		} else if (savedVanPos == 11) {
			amb.transform.position = pos1;			
		} else if (savedVanPos == 3  && (amb1.transform.position == pos5 || amb1.transform.position == pos4 || amb1.transform.position == PosReturn4)) {	
			amb1.GetComponent<SpriteRenderer> ().sprite = van2;
			amb1.transform.position = PosReturn3;
			amb1.transform.localScale = new Vector3(1f,1f,1f);
			// Writes back the same value 3 that was just read.
			PlayerPrefs.SetInt ("VanPos", 3);					
		
		
		}	else if (savedVanPos == 3  && (amb1.transform.position == pos1 || amb1.transform.position == posReturn1  || amb1.transform.position == pos2 || amb1.transform.position == posReturn2 ||  amb1.transform.position == posMg || amb1.transform.position == posRMg)) {
			amb1.GetComponent<SpriteRenderer> ().sprite = van1;
			amb1.transform.position = pos3;
			// A negative x scale mirrors the sprite horizontally, so the van faces the other way.
			amb1.transform.localScale = new Vector3(-1f,1f,1f);
			PlayerPrefs.SetInt ("VanPos", 3);							
		} else if(savedVanPos == 15){
			amb.transform.position = posMg;
			amb.transform.localScale = new Vector3(-1f,1f,1f);
		}	else if (savedVanPos == 4) {
			amb.transform.position = pos4;
			amb.transform.localScale = new Vector3(-1f,1f,1f);

		}
		else if(savedVanPos == 5){
			amb.transform.position = pos5;
		}	else if(savedVanPos == 16){
			amb.transform.position = posMiniGame2;
			amb.transform.localScale = new Vector3(-1f,1f,1f);

		}		else if(savedVanPos == 17){
			amb.transform.position = posMiniGame3;
			amb.transform.localScale = new Vector3(1f,1f,1f);

		}
		// A missing "stars" key shows 5, as in LevelManager.
		totalstars.text = PlayerPrefs.GetInt ("stars", 5).ToString();

	}



}
