/*
 * Lets a fruit be dragged under the pointer and, when it touches a Kid-tagged collider, plays an
 * eating sequence on the face objects. Eats are counted in the static count, shared by every
 * FruitMove and reset in Start, and FruitTraScript.count is bumped alongside it. Once three eats
 * are counted, FinalWait records progress in PlayerPrefs and shows the completion objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FruitMove : MonoBehaviour {

	public GameObject part;

	float alpha;
	
	public GameObject mouthEat;
	public GameObject mOpen;
	public GameObject sLips;

	bool touchingKid,drag;
	static int count=0;
	public GameObject rateusDialogue;
	public GameObject FaceExpressionObject;
	public GameObject EyecloseObj;
	public GameObject levelcompletedialogueobj;

	void OnMouseDown(){
		mOpen.SetActive (true);

		// Stops any Wait or FinalWait running on this fruit before the drag begins.
		StopAllCoroutines ();

		mOpen.SetActive (true);
		drag = true;
	}
	
	void OnMouseUp(){
		mOpen.SetActive (false);
		drag = false;
	}
	
	
	void Start () {
		
		alpha = sLips.GetComponent<Renderer> ().material.color.a;
		// Resets the shared counter so each scene load starts from zero eats.
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (count>=3) {
			
			StartCoroutine(FinalWait());
		}
		if(drag)
		{
			Vector3 pointerPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Holds the fruit 0.7 units above the pointer.
			transform.position=new Vector2(pointerPos.x,pointerPos.y+0.7f);
		}
	}
	
	
	
	void OnTriggerEnter2D (Collider2D other) {
		
		if (other.tag == "Kid"){
			// Hides the lips by zeroing their alpha, and Wait later restores the alpha saved in
			// Start.
			sLips.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,0f);
			count++;
			FruitTraScript.count++;
			touchingKid = true;
			GetComponent<Animator>().enabled = true;
			StartCoroutine(Wait());
		}
	}
	
	void OnTriggerExit2D () {
		touchingKid = false;
	}
	
	IEnumerator Wait() {
		
		// Disables the three named fruits' colliders so no other fruit triggers during eating, and
		// re-enables them after about 2.35 seconds.
		GameObject.Find ("banana").GetComponent<Collider2D> ().enabled = false;
		GameObject.Find ("apple").GetComponent<Collider2D> ().enabled = false;
		GameObject.Find ("strawberry").GetComponent<Collider2D> ().enabled = false;

		sLips.GetComponent<Renderer> ().sortingOrder =0;
		// Removes blinking and shows the closed-eye sprite, and a fresh EyeBlink is added back at
		// the end.
		Destroy (EyecloseObj.GetComponent<EyeBlink>());
		EyecloseObj.GetComponent<SpriteRenderer>().enabled=true;

		yield return new WaitForSeconds (0.35f);
		mOpen.SetActive (false);
		mouthEat.SetActive (true);
		yield return new WaitForSeconds (2f);
		sLips.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,alpha);
		mouthEat.SetActive (false);
		GameObject.Find ("banana").GetComponent<Collider2D> ().enabled = true;
		GameObject.Find ("apple").GetComponent<Collider2D> ().enabled = true;
		GameObject.Find ("strawberry").GetComponent<Collider2D> ().enabled = true;
		
		EyecloseObj.AddComponent<EyeBlink>();
		sLips.GetComponent<Renderer> ().sortingOrder =3;
	}
	
	IEnumerator FinalWait() {
		yield return new WaitForSeconds (2.5f);
		
		// The default of 5 treats an unset key as 5, and it is advanced to 6 once, so later runs
		// skip this.
		if(PlayerPrefs.GetInt("NewFiveLevels",5)==5)
		{
			print ("showing level unlocker....................");
			PlayerPrefs.SetInt("NewFiveLevels",6);
			PlayerPrefs.Save ();
		}
		
		if (part != null) {
			// The rate-us dialog and happy expression appear only while part is inactive, so later
			// calls after part is shown skip them.
			if (!part.activeSelf)
			{
				FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY, true);
				Instantiate(rateusDialogue,Vector2.zero,Quaternion.identity);
			}
			part.SetActive (true);
		}
		showMinigameButtononMapScene ();
		
	}

	void showMinigameButtononMapScene()
	{
		// Sets both flags to 1 and saves them at once.
		PlayerPrefs.SetInt ("minigamedialogue",1);
		PlayerPrefs.SetInt ("showpopupicon",1);
		PlayerPrefs.Save ();
	}
}
