/*
 * Runs a toothpaste-making minigame in which this one component sits on several objects, and each
 * copy takes its role from its object's name or tag. The close button picks three ingredients when
 * it starts, and the player drags them onto the jug edge, whose trigger pours each accepted one,
 * spawns particles and greys out its icon. After three pours the jug cap can be closed, which lets
 * the empty tube be dragged onto the jug paste edge and arms the red button. Pressing it blends
 * and fills the tube, and StopBlending then deactivates the whole root. Static flags carry this
 * progress between the separate copies.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Tooth paste minigame.
/// </summary>
public class ToothPasteMinigame : MonoBehaviour {

	/// <summary>
	/// Pours finished since the close button last picked ingredients; being static, one count is
	/// shared by every copy, and reaching 3 unlocks the jug cap.
	/// </summary>
	private static int count=0;
	/// <summary>
	/// Set when the tube lands on the jug paste edge and cleared by the red button's click, so one
	/// arming starts at most one blend.
	/// </summary>
	private static bool flagblend=false;
	/// <summary>
	/// Cleared on the first grab of any draggable copy, so the jug cap swings open only once.
	/// </summary>
	public static bool flagrotatecap=true;
	/// <summary>
	/// False while a pour runs, so the jug edge ignores other ingredients until VegetableGoesBack
	/// sets it again.
	/// </summary>
	private static bool flagCanAddIngrendient=true;

	public bool isdragging = false;
	/// <summary>
	/// Local position from Start that a dropped object snaps back to; on the jug edge copy it holds
	/// the start of the ingredient being poured.
	/// </summary>
	public Vector3 startpoint;
	public GameObject jugcap;

	public List<GameObject> ParticleArr;
	private GameObject vegetable;
	public GameObject jugwater;
	public AudioSource btnsound;

	//ingredients
	public List<GameObject> ingredientsArr;
	/// <summary>
	/// Pool the selection draws from; ShowIngredients reads indices 0 to 5, so it needs six
	/// distinct entries.
	/// </summary>
	public List<GameObject> totalingredientsArr;
	public List<GameObject> ingredientsSelArr;

	public bool flagjugcap=false;
	/// <summary>
	/// Particles and jug water added during pours, later frozen by OnDisable and faded by the red
	/// button.
	/// </summary>
	public List<GameObject> ingrendientstohideArr;
	/// <summary>
	/// 1 to 6 from the ingredient's name, selecting ParticleArr entry id-1; 6 is the water bottle.
	/// </summary>
	private int ingredientId=-1;
	public GameObject toothbrushpaste;

	void Start(){
		ShowIngredients();
		Camera.main.aspect = 2.0f / 3.0f;
		startpoint = base.transform.localPosition;
	}
	void ShowIngredients(){
		if (this.gameObject.name.Equals ("toothpasteminiclosebtn")) {
			count = 0;
			print ("sorting ingrendients");
			//add First Ingrendient
			ingredientsSelArr = new List<GameObject>();
			ingredientsSelArr.Add(totalingredientsArr[0]);

			// Draws indices 0 to 5 and adds only unseen objects until three are held, so draws of
			// 0 or repeats are skipped. Example: draws 3, 0, 3, 5 give pool entries 0, 3 and 5.
			do{
				int randomIndex = Random.Range(0, 6);
				GameObject ingredintobj = totalingredientsArr[randomIndex];
				if(!ingredientsSelArr.Contains(ingredintobj)){
					ingredientsSelArr.Add(ingredintobj);
				}
			}while(ingredientsSelArr.Count<=2);

			// Only slots 1 and 2 of ingredientsArr take the random picks' sprites; slot 0 is left
			// as it is.
			GameObject ingredient1obj = ingredientsArr[1];
			GameObject ingredient2obj = ingredientsArr[2];

			ingredient1obj.GetComponent<SpriteRenderer>().sprite=ingredientsSelArr[1].GetComponent<SpriteRenderer>().sprite;
			ingredient2obj.GetComponent<SpriteRenderer>().sprite=ingredientsSelArr[2].GetComponent<SpriteRenderer>().sprite;
		}

		if (this.gameObject.name == "jugedge") {
			ingrendientstohideArr = new List<GameObject> ();
		}
	}
	void OnEnable(){
		if (this.gameObject.name.Equals ("toothpasteminiclosebtn")) {
			print ("onenable");
			// The object named collidersmanager is told by SendMessage to disable colliders while
			// this panel is active, and OnDisable re-enables them.
			GameObject.Find("collidersmanager").SendMessage("DisableColliders");
		}
	}
	
	void OnDisable(){
		if (this.gameObject.name.Equals ("toothpasteminiclosebtn")) {
			print ("ondisable");
			GameObject.Find("collidersmanager").SendMessage("EnableColliders");
		}

		// Making tracked bodies kinematic stops spawned particles from falling while the panel is
		// inactive.
		if (ingrendientstohideArr != null) {
			for (int i=0; i<ingrendientstohideArr.Count; i++) {
				GameObject ingrendientobj= ingrendientstohideArr [i];
				if (ingrendientobj && ingrendientobj.GetComponent<Rigidbody2D>()) {
					ingrendientobj.GetComponent<Rigidbody2D> ().isKinematic = true;
				}
			}
		}
	}

	void OnMouseDown(){
		// Every clickable copy needs its own AudioSource; only the ingredient branch below turns
		// dragging on.
		GetComponent<AudioSource>().Play();
		isdragging = false;
		if (this.gameObject.name.Equals ("toothpasteminiclosebtn")) {
			transform.parent.parent.gameObject.SetActive (false);
			btnsound.Play();
		} else if(this.gameObject.name.Equals ("button_red")) {//blend click sequence begins
			if(flagblend){//if blend button is clicked disapper buttondred and show button_green, close the cap and play animation of blenind ingrendients

				GetComponent<SpriteRenderer>().enabled=false;
				//button_green
				transform.Find("button_green").GetComponent<SpriteRenderer>().enabled=true;
				flagblend=false;
				// The grandparent's Animator plays the blend until StopBlending turns it off 2.5 s
				// later.
				transform.parent.parent.GetComponent<Animator>().enabled=true;
				transform.parent.parent.GetComponent<AudioSource>().Play();

				Invoke("StopBlending",2.5f);
				//fading dirty paste
				transform.parent.Find("toothpaste_empty").GetComponent<SpriteRenderer>().DOFade(0,2.25f);
				transform.parent.Find("toothpaste_empty").transform.Find("toothpaste_filled").GetComponent<SpriteRenderer>().DOFade(1,2.25f);
				transform.parent.Find("toothpaste_empty").transform.Find("toothpaste_filled").transform.DOScale(1,2.25f);

				//fade out hand
				transform.Find("hand").GetComponent<SpriteRenderer>().enabled=false;
				//fade out vegetables

				List<GameObject> veggiesArr = transform.parent.Find("jugedge").GetComponent<ToothPasteMinigame>().ingrendientstohideArr;
				for (int i=0; i<veggiesArr.Count; i++) {
					GameObject veggieobj=veggiesArr [i];
					if(veggieobj){
						if (veggieobj.GetComponent<SpriteRenderer>()) {
							veggieobj.GetComponent<SpriteRenderer>().DOFade(0,1);
						} else {
							veggieobj.GetComponent<Image>().DOFade(0,1);
						}
					}
				}

				GameObject jugobj = transform.parent.Find("jugedge").transform.Find("Canvas").Find("jugwaterpink").gameObject;
				Sequence fillSequence = DOTween.Sequence();
				fillSequence.Append(jugobj.GetComponent<Image>().DOFillAmount(1,1)).SetEase(Ease.Linear);

			}
		}else if (this.gameObject.name.Equals ("jug_cap")) {//click on the jug cap 
			// Acts only after VegetableGoesBack has armed the cap following three pours.
			if (flagjugcap) {
				flagjugcap=false;
				transform.DOLocalRotate (new Vector3 (0, 0, 0), 0.5f);
				//hide hand
				transform.Find("hand").GetComponent<SpriteRenderer>().enabled=false;

				//disable jug paste edge trigger
				transform.parent.Find ("jug_pasteedge").GetComponent<EdgeCollider2D> ().isTrigger = true;

				//show hand for thubrush paste empty 
				transform.parent.Find("toothpaste_empty").transform.Find("hand").GetComponent<SpriteRenderer>().enabled=true;
				transform.parent.Find("toothpaste_empty").transform.Find("hand").GetComponent<handmoveanimation>().enabled=true;
				transform.parent.Find ("toothpaste_empty").GetComponent<BoxCollider2D> ().enabled = true;

			}

		} else {//players touches any of the ingrendients
			isdragging = true;
			GetComponent<SpriteRenderer> ().sortingOrder = 15;

			// The first grab of any draggable copy opens the jug cap to -120 degrees; closing it
			// rotates it back to 0.
			if (flagrotatecap) {
				flagrotatecap=false;
				jugcap.transform.DOLocalRotate (new Vector3 (0, 0, -120), 0.5f);
			}
			if (this.gameObject.name.Equals ("toothpaste_empty")) {
				transform.Find("hand").GetComponent<SpriteRenderer>().enabled=false;
			}
		}
	}

	void OnMouseDrag(){
		if (isdragging) {
			print ("touchmove");
			// Follows the pointer, offset 0.3 left and 0.3 up in world units.
			Vector3 worldpoint=Camera.main.ScreenToWorldPoint (Input.mousePosition);
			worldpoint=new Vector3(worldpoint.x,worldpoint.y,10);
			base.transform.position=new Vector2(worldpoint.x-0.3f,worldpoint.y+0.3f);
		}
	}

	void OnMouseUp(){
		if (isdragging) {
			isdragging = false;
			// Objects the jug did not take snap back; a poured ingredient has already lost this
			// component and gets no call.
			transform.localPosition = startpoint;
			GetComponent<SpriteRenderer> ().sortingOrder = 10;
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (this.gameObject.name == "jugedge") {
			// Accepts nothing while the ancestor three levels up is scaled below 1 on x.
			if (transform.parent.parent.parent.localScale.x >=1) {
				List<GameObject>checkArr=transform.parent.parent.parent.Find("toothpasteminiclosebtn").GetComponent<ToothPasteMinigame>().ingredientsSelArr;
				for (int i=0; i<checkArr.Count; i++) {
					GameObject checkObj=checkArr[i];
					// Clearing flagCanAddIngrendient below makes the rest of this loop fail, so
					// one contact starts at most one pour.
					if (this.gameObject.name == "jugedge"&& col.gameObject.tag=="vegetable" &&(col.GetComponent<SpriteRenderer>().sprite==checkObj.GetComponent<SpriteRenderer>().sprite) &&flagCanAddIngrendient) {
						// The ingredient stays untagged for good, so each one can be poured only
						// once, and three pours need three different ingredients.
						col.gameObject.tag="Untagged";
						float rotation=30;
						if (col.gameObject.name.Equals ("water bottle")) {
							col.transform.localPosition=new Vector2 (0.776f, -0.426f);
							rotation=90;
						}else {
							col.transform.localPosition=new Vector2 (0.976f, -0.426f);
						}
						// The ingredient's own component is destroyed next, so its start is copied
						// here for VegetableGoesBack.
						startpoint=col.GetComponent<ToothPasteMinigame>().startpoint;
						Destroy(col.GetComponent<BoxCollider2D>());
						Destroy(col.GetComponent<ToothPasteMinigame>());
						// Four 0.5 s steps tilt, straighten, tilt and straighten; SpawnParticle
						// fires at 0.5 s and 1.5 s, and VegetableGoesBack fires when the whole
						// sequence completes at 2 s.
						Sequence pourSequence = DOTween.Sequence();
						pourSequence.Append (col.transform.DOLocalRotate (new Vector3 (0, 0, -rotation), 0.5f).OnComplete(SpawnParticle)).SetEase(Ease.Linear);
						pourSequence.Append (col.transform.DOLocalRotate (new Vector3 (0, 0, 0), 0.5f)).SetEase(Ease.Linear);
						pourSequence.Append (col.transform.DOLocalRotate (new Vector3 (0, 0, -rotation), 0.5f).OnComplete(SpawnParticle)).SetEase(Ease.Linear);
						pourSequence.Append (col.transform.DOLocalRotate (new Vector3 (0, 0, 0), 0.5f)).OnComplete(VegetableGoesBack).SetEase(Ease.Linear);
						
						if (col.gameObject.name.Equals("onion")) {
							ingredientId=1;
						}
						if (col.gameObject.name.Equals("ginger")) {
							ingredientId=2;
						}
						if (col.gameObject.name.Equals("cinamon")) {
							ingredientId=3;
						}
						if (col.gameObject.name.Equals("lemon")) {
							ingredientId=4;
						}
						if (col.gameObject.name.Equals("mint")) {
							ingredientId=5;
						}
						if (col.gameObject.name.Equals("water bottle")) {
							ingredientId=6;
						}

						vegetable=col.gameObject;
						flagCanAddIngrendient=false;

						// Greys each icon in this copy's ingredientsArr whose sprite equals the
						// poured one.
						List<GameObject> checkArr1=ingredientsArr;
						for (int j=0; j<checkArr1.Count; j++) {
							GameObject checkObj1=checkArr1[j];
							if(checkObj1.GetComponent<SpriteRenderer>().sprite==col.GetComponent<SpriteRenderer>().sprite){
								checkObj1.GetComponent<SpriteRenderer>().color=Color.gray;
							}
						}
					} 
				}
			}
		}

		if (gameObject.tag.Equals ("jugpasteedge")) {
			if (col.gameObject.name.Equals ("toothpaste_empty")) {
				// Removing its collider and component ends the drag and leaves the tube fixed at
				// this spot.
				Destroy(col.GetComponent<BoxCollider2D>());
				Destroy(col.GetComponent<ToothPasteMinigame>());
				col.transform.localPosition=new Vector2 (-1.188f, -0.677f);
				//move the empty toothpaste over him

				//show hand
				flagblend=true;
				transform.parent.Find("button_red").transform.Find("hand").GetComponent<SpriteRenderer>().enabled=true;
				transform.parent.Find("button_red").transform.Find("hand").GetComponent<handmoveanimation>().enabled=true;
			}
		}
	}

	void SpawnParticle(){
		print ("SpawnParticle");

		if (ingredientId != 6) {
			// ingredientId must be 1..5 here; the default -1 would index ParticleArr[-2] and throw.
			GameObject spawnedobj =Instantiate (ParticleArr [ingredientId - 1]);
			// Placed at the jug edge's world position and then parented to it; the Rigidbody2D
			// lets gravity pull it into the jug.
			spawnedobj.transform.localPosition = new Vector2 (transform.position.x, transform.position.y);
			spawnedobj.AddComponent<Rigidbody2D>();
			spawnedobj.transform.parent=this.transform;
			ingrendientstohideArr.Add(spawnedobj);
			//sound
			spawnedobj.GetComponent<AudioSource>().Play();
		} else {
			// Water is a short splash that slides to local y -1.1 and is destroyed after 0.5 s,
			// while FillWaterJug raises the level.
			GameObject spawnedobj = Instantiate (ParticleArr [ingredientId - 1]);
			spawnedobj.transform.localPosition = new Vector2 (transform.position.x, transform.position.y);
			spawnedobj.transform.parent = this.transform;
			spawnedobj.transform.DOLocalMoveY(-1.1f,0.5f);
			Destroy(spawnedobj,0.5f);

			FillWaterJug();
			//sound
			spawnedobj.GetComponent<AudioSource>().Play();
			//track ingrendienth
			ingrendientstohideArr.Add(spawnedobj);
		}
	}

	/// <summary>
	/// Gives the ingredient a fresh component, which captures this restored spot as its startpoint
	/// in Start, and a collider, so it can be dragged again.
	/// </summary>
	void VegetableGoesBack(){
		vegetable.transform.localPosition=startpoint;
		vegetable.AddComponent<ToothPasteMinigame> ();
		vegetable.AddComponent<BoxCollider2D> ();
		flagCanAddIngrendient = true;

		count++;
		print ("vegetble goest back count = "+count);
		// Example: pouring onion, mint and water bottle brings count to 1, 2 and 3, which arms the
		// jug cap and shows its hand.
		if (count >= 3) {
			count = 0;
			vegetable.transform.parent.Find ("jugparent").Find ("juicer_jug").transform.Find ("jug_cap").GetComponent<ToothPasteMinigame> ().flagjugcap = true;
			vegetable.transform.parent.Find ("jugparent").Find ("juicer_jug").transform.Find ("jug_cap").transform.Find ("hand").GetComponent<SpriteRenderer> ().enabled = true;
			vegetable.transform.parent.Find ("jugparent").Find ("juicer_jug").transform.Find ("jug_cap").transform.Find ("hand").GetComponent<Animator> ().enabled = true;
		}
	}

	void FillWaterJug(){
		print ("FillWaterJug");
		float start = jugwater.GetComponent<Image> ().fillAmount;
		// Adds 0.5 after a 0.5 s delay, so the water bottle's two tilts take an empty jug from 0
		// to 0.5 to 1.
		jugwater.GetComponent<Image> ().DOFillAmount (start + 0.5f, 0.25f).SetDelay (0.5f).SetEase (Ease.Linear);
		//track ingrendienth
		if (!jugwater.transform.parent.parent.GetComponent<ToothPasteMinigame> ().ingrendientstohideArr.Contains (jugwater)) {
			jugwater.transform.parent.parent.GetComponent<ToothPasteMinigame> ().ingrendientstohideArr.Add (jugwater);
		}
	}
	/// <summary>
	/// Invoked on the red button copy, so transform.parent here is the button's parent, which holds
	/// the tube and the jug edge.
	/// </summary>
	void StopBlending(){
		print ("StopBlending");
		//1) show the brushpaste

		toothbrushpaste.GetComponent<SpriteRenderer>().enabled=true;
		toothbrushpaste.transform.parent.Find("hand").GetComponent<SpriteRenderer>().enabled=true;

		//2) flag gets false , blender gets disabled
		transform.parent.parent.GetComponent<Animator>().enabled=false;

		//3) dirty ball gets back to original location
		transform.parent.Find("toothpaste_empty").transform.DOLocalMove(new Vector3(-1.57f,-1.1f,0),0.5f).SetDelay(0.5f).OnComplete(MiniGameCompleted);

		//4)fadeout the dirty liquid
		GameObject jugobj = transform.parent.Find("jugedge").transform.Find("Canvas").Find("jugwaterpink").gameObject;
		jugobj.GetComponent<Image>().DOFillAmount(0,0.3f);

		transform.parent.Find("button_red").GetComponent<SpriteRenderer>().enabled=true;
		transform.parent.Find("button_red").transform.Find("button_green").GetComponent<SpriteRenderer>().enabled=false;
	}

	void MiniGameCompleted(){
		Debug.Log ("MiniGameCompleted");
		// Deactivating the root disables every copy below it and runs their OnDisable handlers.
		transform.root.gameObject.SetActive (false);
	}
}
