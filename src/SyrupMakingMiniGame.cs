/*
 * One script drives every piece of the syrup minigame and branches on each object's name or tag:
 * the jar, the numbered vegetables, jar_spoon, icon_bottle and close. On Awake the jar picks a
 * recipe of three ingredient names into a static list, and each vegetable's Start then marks the
 * recipe items as triggers and fills the bar with their sprites. The player drags vegetables,
 * which snap back on release, and the jar counts each correct one it touches. After three, the
 * spoon is enabled, and dropping it in the jar starts a timed Invoke chain that fills the bottle,
 * resets the static state and destroys the minigame root.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyrupMakingMiniGame : MonoBehaviour {
	/// <summary>
	/// Set only when a vegetable-tagged object is pressed, so drag and release leave the other
	/// pieces in place.
	/// </summary>
	bool isdragging;
	Vector2 startpoint;
	public List<Sprite> IngredientsList;
	public List<GameObject> VegetableParticles;

	/// <summary>
	/// Static, so it is shared by all instances; only one recipe is generated until
	/// MiniGameCompleted sets it back to true.
	/// </summary>
	static bool flaginitArray=true;
	/// <summary>
	/// Keeps the closing sequence from being scheduled more than once per round.
	/// </summary>
	static bool flaggridanimated=true;

	/// <summary>
	/// Ingredient being shown as accepted; while it is non-null the jar ignores further drops,
	/// until RemoveParticles clears it 3 seconds later.
	/// </summary>
	GameObject CORRECTINGREDIENT;
	/// <summary>
	/// Names ("1" to "6") of the three vegetables in the current recipe.
	/// </summary>
	static List<string> CorrectIngredients;

	/// <summary>
	/// Accepted-ingredient count; reaching 3 unlocks the spoon, which resets it to 0.
	/// </summary>
	static int vegetabelscount=0;
	public List<GameObject> VegetabelsList;

	public List<GameObject> BarVegetables;

	public GameObject JARSPOONANIMATION;
	public GameObject JARSPOONMOVEANIMATION;
	public GameObject JarSyrupbAnimatoin;
	public GameObject JARSPOON;
	public GameObject EmptySyrupBottleCap;
	public GameObject JarDrops;
	public GameObject EmptySyrupBottleFill;
	public GameObject EmptySyrupBottleCap2;

	public GameObject syrupminigame;
	public GameObject syrupminigamegrid;
	public RuntimeAnimatorController gridcloseanimtion;


	public GameObject bottlefilled;
	public GameObject bottleempty;

	public GameObject handforvegetable;

	public GameObject blackbg;

	// Use this for initialization
	void Start () {
		// Vegetables are named by number, so "3" takes IngredientsList[2]; jar_spoon is excluded
		// because its name is not a number.
		if(gameObject.tag=="vegetable" && name!="jar_spoon")
		{
			int i=int.Parse(name);
			GetComponent<SpriteRenderer>().sprite=IngredientsList[i-1];
			SetTriggers();
			Invoke("showHandforVegetable",2);	
		}
		if(name=="icon_bottle"){
			if(Application.loadedLevelName.Equals("Level5")){
				GameObject.Find("DK_level 5 kid_face sad").GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY,false);
			}
			if(Application.loadedLevelName.Equals("Level3")){
				GameObject.Find("DK_level 3 girl_face sad").GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY,false);
			}
		}

	}

	void Awake()
	{
		print("awake");
		GenerateRecipe();

	}

	void StartMinigame()
	{
		print("startminigame.........");
		syrupminigame.SetActive(true);
	}

	void showHandforVegetable()
	{
		handforvegetable.SetActive(true);

	}

	void OnMouseDown()
	{
		

		if(name=="icon_bottle")
		{
			GetComponent<AudioSource>().Play();
			GetComponent<Animator>().enabled=true;
			// The 0.5 s delay lets the icon's animation start before the minigame appears.
			Invoke("StartMinigame",0.5f);
		}
		if(name!="jar_spoon"){

		}
		else
		{
		GetComponent<Animator>().enabled=false;
		}

		GetComponent<AudioSource>().Play();

		if(name=="close")
		{
			gameObject.transform.root.gameObject.SetActive(false);
		}


		else if(gameObject.tag=="vegetable"){
			isdragging=true;

			if(handforvegetable!=null)
				handforvegetable.SetActive(false);

			startpoint=transform.position;
			// Order 103 draws the dragged item above the others; release restores 102.
			GetComponent<SpriteRenderer>().sortingOrder=103;
		}
		
	}
	void OnMouseDrag()
	{
		if(isdragging)
		{
			Vector3 pos=Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The z value from ScreenToWorldPoint is replaced with a fixed 10.
			pos=new Vector3(pos.x,pos.y,10);
			transform.position=pos;
		}
		
	}
	void OnMouseUp()
	{
		transform.localScale=Vector2.one;
		if(isdragging)
		{
			isdragging=false;
			// Release snaps the item back to where it was picked up, so the jar only registers an
			// ingredient through the trigger contact during the drag.
			transform.position=startpoint;
			GetComponent<SpriteRenderer>().sortingOrder=102;

		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// Only recipe items have isTrigger set by SetTriggers; switching it off on acceptance
		// stops the same item from counting twice.
		if(name=="jar")
		{foreach (string ingredient in CorrectIngredients)
			{	
				if(col.gameObject.name.Equals(ingredient) && col.isTrigger==true && CORRECTINGREDIENT==null)
				{
					col.isTrigger=false;
					CORRECTINGREDIENT=col.gameObject;
					CORRECTINGREDIENT.GetComponent<SpriteRenderer>().enabled=false;
					Invoke("RemoveParticles",3);
					ShowParticles();
					vegetabelscount++;

					if(vegetabelscount>=3)
					{
						// The spoon starts 3 seconds later, the same delay as the particle
						// cleanup.
						Invoke("StartSpoonAnimation",3);
					}
					foreach (GameObject barVegetable in BarVegetables)
					{
						if(barVegetable.GetComponent<SpriteRenderer>().sprite==CORRECTINGREDIENT.GetComponent<SpriteRenderer>().sprite)
						{
							// The matching bar slot fades to 35% alpha to mark that ingredient as
							// done.
							barVegetable.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.35f);
							break;
						}
					}

					break;
				}
			}
			// The spoon counts only after three ingredients have been accepted.
			if(col.gameObject.name=="jar_spoon" && vegetabelscount>=3)
			{

				vegetabelscount=0;
				col.gameObject.SetActive(false);
				JARSPOONMOVEANIMATION.SetActive(true);
				JarSyrupbAnimatoin.SetActive(true);
				Invoke("RemoveSpoonAnimation",5);
			}
			

		}

	}

	void StartSpoonAnimation()
	{
		JARSPOON.GetComponent<Animator>().enabled=true;
		JARSPOON.GetComponent<BoxCollider2D>().enabled=true;

	}

	void ShowParticles()
	{
		for (int i=0;i<VegetableParticles.Count;i++)
		{
			GameObject prefab= VegetableParticles[i];
			GameObject particle=Instantiate(prefab,prefab.transform.position,Quaternion.identity);
			// Copy 0 gets the ingredient's "particle" child sprite on its onion_piece child, and
			// copy 1 gets the ingredient's own sprite; each copy is destroyed after 3 seconds.
			if(i==0)
			{
				 particle.transform.Find("onion_piece").GetComponent<SpriteRenderer>().sprite=CORRECTINGREDIENT.transform.Find("particle").GetComponent<SpriteRenderer>().sprite;
			}
			if(i==1)
			{
				particle.GetComponent<SpriteRenderer>().sprite=CORRECTINGREDIENT.GetComponent<SpriteRenderer>().sprite;
			}
			Destroy(particle,3);
		}
	}
	void RemoveParticles()
	{
		// Shows the snapped-back ingredient again and frees the jar for the next drop.
		CORRECTINGREDIENT.GetComponent<SpriteRenderer>().enabled=true;
		CORRECTINGREDIENT=null;
	}
	/// <summary>
	/// Timeline: drops appear 1.5 s after this, and from there completion comes 3 s later and the
	/// grid close 4 s later.
	/// </summary>
	void RemoveSpoonAnimation()
	{
		JARSPOONANIMATION.SetActive(false);
		gameObject.GetComponent<Animator>().enabled=true;
		gameObject.GetComponent<EdgeCollider2D>().enabled=false;
		EmptySyrupBottleCap.GetComponent<Animator>().enabled=true;
		EmptySyrupBottleCap.GetComponent<CCMoveTo>().enabled=true;
		Invoke("ShowJarDrops",1.5f);
	}

	void ShowJarDrops()
	{
		JarDrops.SetActive(true);
		EmptySyrupBottleFill.GetComponent<CCScaleTo>().enabled=true;


		 if(flaggridanimated)
		{
			flaggridanimated=false;
			Invoke("ShowFilledBottleCapMoving",4);
			Invoke("MiniGameCompleted",3);
		}


	}

	/// <summary>
	/// Clearing the flags and the static list lets the next round generate a new recipe; the filled
	/// bottle (1 s) and the grid close (about 1 s) both come before the root is destroyed at 2.1 s.
	/// </summary>
	void MiniGameCompleted()
	{flaggridanimated=true;
		print("minigame completed.......");

		JarDrops.SetActive(false);
		gameObject.GetComponent<Animator>().enabled=false;
		gameObject.transform.localPosition=new Vector2(0.6f,-2.4f);
		gameObject.transform.eulerAngles=Vector3.zero;
		flaginitArray=true;
		CorrectIngredients=null;
		Destroy(transform.root.gameObject,2.1f);

		Invoke("ShowFilledBottle",1);
		bottleempty.SetActive(false);
		EmptySyrupBottleCap.SetActive(false);
		EmptySyrupBottleCap2.SetActive(true);


	}
	void ShowFilledBottleCapMoving()
	{
		syrupminigamegrid.GetComponent<Animator>().runtimeAnimatorController=gridcloseanimtion;

	}


	void ShowFilledBottle()
	{
		bottlefilled.SetActive(true);
		blackbg.SetActive(false);

	}
	void GenerateRecipe()
	{
		if(name.Equals("jar") && flaginitArray)
		{
			CorrectIngredients=new List<string>();

			// Random.Range(7,100) returns 7 to 99, and mod 6 plus 1 maps that to 1 to 6; for
			// example, 7 gives 7%6=1, so recipe 2.
			int recipe=Random.Range(7,100);
			recipe=(recipe %6) +1;
			print(recipe);

			if(recipe==1)
			{
				CorrectIngredients.Add("1");
				CorrectIngredients.Add("2");
				CorrectIngredients.Add("3");
			}
			if(recipe==2)
			{	
				CorrectIngredients.Add("4");
				CorrectIngredients.Add("2");
				CorrectIngredients.Add("1");
			}
			if(recipe==3)
			{	
				CorrectIngredients.Add("5");
				CorrectIngredients.Add("6");
				CorrectIngredients.Add("2");
			}
			if(recipe==4)
			{	
				CorrectIngredients.Add("6");
				CorrectIngredients.Add("4");
				CorrectIngredients.Add("3");
			}
			if(recipe==5)
			{
				CorrectIngredients.Add("4");
				CorrectIngredients.Add("5");
				CorrectIngredients.Add("2");
			}
			if(recipe==6)
			{	
				CorrectIngredients.Add("4");
				CorrectIngredients.Add("5");
				CorrectIngredients.Add("6");
			}
			print("initilize Array ...........");
			flaginitArray=false;
		}
	}
	void SetTriggers()
	{
		foreach (string ingredient in CorrectIngredients)	
		{
			foreach (GameObject vegetable in VegetabelsList)
			{
				if(ingredient.Equals(vegetable.name))
				{
					print("checking trigger....");
					vegetable.GetComponent<BoxCollider2D>().isTrigger=true;

				}
			}
		}

		for (int i=0;i<BarVegetables.Count;i++)
		{
			GameObject barVegetable=BarVegetables[i];
			// Slot i shows recipe item i, which needs VegetabelsList ordered by number ("4" is
			// index 3) and at most three bar slots.
			barVegetable.GetComponent<SpriteRenderer>().sprite=VegetabelsList[int.Parse(CorrectIngredients[i])-1].GetComponent<SpriteRenderer>().sprite;
		}
	}

}
