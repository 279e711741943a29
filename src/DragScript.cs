/*
 * Drives drag-and-drop for the tool sprites of a five-level dental game. One component sits on
 * each tool, and Unity's mouse callbacks route every press, drag and release to five per-level
 * handlers. Each handler first checks the loaded scene name and then the object's own name, so
 * only the branch for this tool in this scene acts. A press hides the idle sprite and its star,
 * stops the idle animator, shows a drag sprite on top and sets isdragging. While that flag holds,
 * OnMouseDrag moves the tool after the pointer, and a release restores the idle look and snaps the
 * tool back to the position saved in Start. Some branches also drive shared objects: the teeth
 * grid and the static selected tooth, an x-ray mask, sounds, a bar and the braces panel.
 */
using UnityEngine;


using System.Collections.Generic;



/// <summary>
/// Each instance keeps its own drag state; only toothSelected is shared between instances.
/// </summary>
public class DragScript : MonoBehaviour {



	/// <summary>
	/// Gate for OnMouseDrag: the tool follows the pointer only while this is true. Begin handlers
	/// set it and end handlers clear it. A tooth-fixing hit in Level1 or Level4 clears it mid-drag,
	/// so the tool stops following before release.
	/// </summary>
	public bool isdragging ;



	/// <summary>
	/// Local position captured once in Start; releases and tooth-fixing hits send the tool back
	/// here.
	/// </summary>
	public Vector3 startpoint;

	

	/// <summary>
	/// Arrow hint sprites switched on or off together by isArrowShowing; null entries are skipped.
	/// </summary>
	public List<GameObject> arrowList;

	public List<GameObject> dirtList;



	/// <summary>
	/// Shown when the tooth-fixing hole lands on a dirty tooth; while it is active, presses on the
	/// tooth fixing tool are refused in Level1 and Level4.
	/// </summary>
	public GameObject TeethGrid;

	/// <summary>
	/// Static, so one value is shared by all DragScript instances; set to the mouth part the
	/// tooth-fixing hole hit, at the same moment TeethGrid is activated.
	/// </summary>
	public static GameObject toothSelected;



	/// <summary>
	/// When true, the dragged y is clamped to a band. Only the mouth water sucking pipe sets it,
	/// and Level1TouchBegan clears it on every Level1 press first.
	/// </summary>
	bool flagclamp = false;

	

	/// <summary>
	/// Saved sorting order that the drag sprites return to on release. It is captured only in
	/// Level1TouchBegan, so in other levels it keeps its initial 0.
	/// </summary>
	int zorder = 0;

	

	/// <summary>
	/// Value that isArrowShowing copies into every arrow renderer's enabled flag.
	/// </summary>
	public bool flagshowarrow = true;

	

	/// <summary>
	/// Bar shown only while the Level2 throat tool is held, through ShowBar.
	/// </summary>
	public GameObject barbg;



	/// <summary>
	/// Mouth parts scanned by the tooth fixing tool; each needs a BoxCollider2D, a first child with
	/// an Animator, and a child named arrow.
	/// </summary>
	public List<GameObject> teethArr;



	

	/// <summary>
	/// Activated when the Level3 toothbrush minigame panel is pressed before paste is on the brush.
	/// </summary>
	public GameObject toothpasteminigame;

	

	/// <summary>
	/// X-ray view that is moved with the x-ray tool and masked on only while the tool is held. For
	/// the object named tooth xray tool_panel, Start replaces it with a scene lookup.
	/// </summary>
	public GameObject xraywindow;



	/// <summary>
	/// Its collider and animator are switched on by activateBracesPanel once the cream step
	/// completes.
	/// </summary>
	public GameObject bracespanel;



	/// <summary>
	/// Drawn at order 5 while the braces are dragged and at order 20 after release; activated on
	/// the first press if it is inactive.
	/// </summary>
	public GameObject tray;

	

	void Start () {

		// Saves the local position, not the world position; releases restore it through
		// transform.localPosition.
		startpoint = transform.localPosition;



		// Only the x-ray tool looks up its window. GameObject.Find returns only active objects, so
		// the xray object must be active when Start runs.
		if(gameObject.name.Equals("tooth xray tool_panel"))

		{

			xraywindow = GameObject.Find("xray").transform.Find("xraywindow").gameObject;

		}



		

	}//end void Start ()

	

	void OnMouseDown(){

		// Needs an AudioSource on the tool; this click plays for every tool in every level.
		GetComponent<AudioSource>().Play();



		// All five handlers run on each press, and each does nothing unless the loaded scene
		// matches, so at most one of them acts.
		Level1TouchBegan();

		Level2TouchBegan();

		Level3TouchBegan();

		Level4TouchBegan();

		Level5TouchBegan();



		// Arrows are shown at once, then the field is set false before the delayed call runs. The
		// call two seconds later therefore finds it false, unless it was set again meanwhile, and
		// hides them. OnMouseUp hides them sooner if the tool is released first.
		flagshowarrow = true;

		isArrowShowing();

		// Invoke finds the method by its name string, so renaming isArrowShowing breaks this
		// without a compile error.
		Invoke("isArrowShowing", 2);

		flagshowarrow = false;

	}//end void OnMouseDown()

	

	void OnMouseDrag(){

		// Only a tool whose begin handler set isdragging follows the pointer; the level TouchMove
		// handlers below run on every drag frame either way.
		if(isdragging){			

			print("touchmove");

			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			

			// Z is set to 10, but the Vector2 assignments below drop it, so the dragged tool sits
			// at world z 0.
			mousePos = new Vector3(mousePos.x,mousePos.y,10f);

			

			// Clamped mode for the water pipe: pointer y is held to [-4.8, -0.4] and the tool is
			// drawn 0.5 left of and above it, so its y stays within [-4.3, 0.1]. For example,
			// pointer y -6 clamps to -4.8 and the tool lands at -4.3.
			if(flagclamp){

				float ydrag = Mathf.Clamp(mousePos.y, -4.8f, -0.4f);

				transform.position =  new Vector2(mousePos.x - 0.5f, ydrag + 0.5f);

			}else{

				// Unclamped tools keep a smaller offset, 0.3 left and 0.3 up, with no limits.
				transform.position =  new Vector2(mousePos.x - 0.3f, mousePos.y+0.3f);

			}

		}



		Level1TouchMove();

		Level2TouchMove();

		Level3TouchMove();

		Level4TouchMove();

		Level5TouchMove();

	}//end void OnMouseDrag()

	

	void OnMouseUp(){

		flagshowarrow = false;

		isArrowShowing();



		Level1TouchEnded();

		Level2TouchEnded();

		Level3TouchEnded();

		Level4TouchEnded();

		Level5TouchEnded();

	}//end void OnMouseUp()

	

	/// <summary>
	/// Level1 handler. A press swaps the idle panel sprite for the drag
	/// sprite (child 0), stops the idle animator, resets scale and raises the drag sprite to
	/// sorting order 15.
	/// </summary>
	void Level1TouchBegan(){

		if(Application.loadedLevelName == "Level1"){

			// Cleared for every Level1 press, so only the water pipe branch below turns clamping
			// back on.
			flagclamp = false;

			zorder = GetComponent<SpriteRenderer>().sortingOrder;

			

			if(gameObject.name == "teeth remover_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				

				isdragging = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

			}//end if



			// The tooth fixing tool shows two children: child 0, and child 1, the hole that
			// Level1TouchMove tests against the teeth. The press is refused while TeethGrid is
			// open.
			if(gameObject.name == "tooth fixing tool_panel" && 

			   TeethGrid.activeSelf == false

			   ){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<SpriteRenderer>().enabled = false;

				transform.localScale = Vector2.one;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;



				isdragging = true;

				GetComponent<Animator>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

				transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 15;

			}

			

			// The pipe keeps its own sprite and is only raised to order 15; it is the one tool
			// dragged in clamped mode.
			if(gameObject.name.Equals("mouth water sucking pipe")){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				isdragging = true;

				flagclamp = true;

				GetComponent<SpriteRenderer>().sortingOrder = 15;

			}





			// The picker can be picked up only while both its A and B sprites are hidden.
			if(gameObject.name.Equals("broken teeth picker_tool") && 

			   !transform.Find("broken teeth picker_A").GetComponent<SpriteRenderer>().enabled &&

			   !transform.Find("broken teeth picker_B").GetComponent<SpriteRenderer>().enabled

			   ){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				isdragging = true;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

			}

			

		}//end if

		

	}//end void Level1TouchBegan()

	

	void Level1TouchMove(){

		if(Application.loadedLevelName == "Level1"){

			// Runs on every drag frame of the tooth fixing tool, testing the hole child's world
			// position against each mouth part.
			if(gameObject.name == "tooth fixing tool_panel"){

				Vector3 holePos;

				GameObject toothfixinghole = transform.GetChild(1).transform.gameObject;

				holePos = toothfixinghole.transform.position;

								

				for(int i=0; i<teethArr.Count ; i++){

					GameObject mouthpart = teethArr[i];

					GameObject dirt = mouthpart.transform.GetChild(0).gameObject;

					// Only parts whose first child still has its Animator enabled count as needing
					// work.
					if(dirt.GetComponent<Animator>().enabled){

						// Both the collider bounds and its enabled flag are checked; disabling the
						// collider below keeps the same part from being hit again.
						if(mouthpart.GetComponent<BoxCollider2D>().bounds.Contains(new Vector2(holePos.x, holePos.y)) 

						   && mouthpart.GetComponent<BoxCollider2D>().enabled ){

							mouthpart.GetComponent<BoxCollider2D>().enabled = false;



							// The arrow is hidden through alpha 0 while its renderer stays
							// enabled.
							Color c = mouthpart.transform.Find("arrow").GetComponent<SpriteRenderer>().color;

							mouthpart.transform.Find("arrow").GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 0);



							// Stops the tool following the pointer for the rest of this drag, even
							// though the mouse is still held.
							isdragging = false;



							transform.position = startpoint;



							GetComponent<SpriteRenderer>().enabled = true;

							transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

							transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;



							// Once the grid is active, Level1TouchBegan refuses this tool until
							// TeethGrid is inactive again.
							TeethGrid.SetActive(true);

							print("show teeth");



							toothSelected = mouthpart;

							

						}//end if

					}// end if

				}//end for

			}//end if

		}//end if

		

	}//end void Level1TouchMove()

	

	void Level1TouchEnded(){

		if(Application.loadedLevelName == "Level1"){

			// Each branch undoes its press: idle sprite and star back, drag sprites hidden and
			// returned to zorder, tool back at startpoint.
			if(gameObject.name == "teeth remover_panel"){



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

			}//end if-----teeth remover_panel



			if(gameObject.name == "tooth fixing tool_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

				transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = zorder;

			}//end if-----tooth fixing tool_panel



			if(gameObject.name.Equals("broken teeth picker_tool")){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				// Restores only if the drag sprite is showing, which is the case only when the
				// press passed the A/B check in Level1TouchBegan.
				if(transform.GetChild(0).GetComponent<SpriteRenderer>().enabled){

					print("broken teeth picker_tool touch ended");

					GetComponent<SpriteRenderer>().enabled = true;

					transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

					isdragging = false;

					transform.localPosition = startpoint;

					transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

				}



			}//end if-----



			// The pipe goes back to order 10 rather than zorder. isdragging stays set, but
			// OnMouseDrag fires only after a new press on this object, and that press sets it
			// again.
			if(gameObject.name == "mouth water sucking pipe"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().sortingOrder = 10;

				transform.localPosition = startpoint;

			}//end if-----	



		}//end if

		

	}//end void Level1TouchEnded()



	



	void Level2TouchBegan(){

		if(Application.loadedLevelName == "Level2"){

			// Same press pattern as Level1: star and idle animator off, scale reset to one, idle
			// sprite swapped for child 0 at order 15.
			if(gameObject.name == "candy cleaning tool_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				isdragging = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

			}



			if(gameObject.name == "throat_tool"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				isdragging = true;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;



				// The throat tool also shows barbg for as long as it is held.
				ShowBar(true);

			}



			if(gameObject.name == "toothbrush_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				isdragging = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

				// The brush sound is switched by volume rather than started: 1 while held, 0 on
				// release. Its AudioSource must already be playing to be heard.
				transform.Find("brushsound").GetComponent<AudioSource>().volume = 1f;

			}





			if(gameObject.name == "decayed teeth fixer_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				isdragging = true;



				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

				// Started here and stopped in Level2TouchEnded.
				transform.Find("sound").GetComponent<AudioSource>().Play();

			}



		}//end if

		

	}//end void Level2TouchBegan()



	

	void Level2TouchMove(){

		if(Application.loadedLevelName == "Level2"){

		}

		

	}//end void Level2TouchMove()

	

	void Level2TouchEnded(){

		if(Application.loadedLevelName == "Level2"){

			// Release branches mirror the Level2TouchBegan branches one for one.
			if(gameObject.name == "candy cleaning tool_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

			}//end if __candy cleaningtool_panel





			if(gameObject.name == "throat_tool"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				isdragging = false;

				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

				transform.localPosition = startpoint;



				// Hides the bar shown on press.
				ShowBar(false);

			}



			if(gameObject.name == "toothbrush_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;



				// Mutes rather than stops, matching the volume change on press.
				transform.Find("brushsound").GetComponent<AudioSource>().volume = 0f;

			}



			if(gameObject.name == "decayed teeth fixer_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

				transform.Find("sound").GetComponent<AudioSource>().Stop();

			}



		}//end if

		

	}//end void Level2TouchEnded()





	void Level3TouchBegan(){

		if(Application.loadedLevelName == "Level3"){

			if(gameObject.name == "mouth freshener spray_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				isdragging = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

			}



			if(gameObject.name == "toothbrush_minigame_panel"){

				// Dragging is allowed only once paste_on brush is enabled; otherwise the press
				// opens the toothpaste minigame and nothing is dragged.
				if(transform.Find("paste_on brush").GetComponent<SpriteRenderer>().enabled){

                    transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



					GetComponent<Animator>().enabled = false;

					transform.localScale = Vector2.one;

					GetComponent<SpriteRenderer>().enabled = false;

					transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

					isdragging = true;

					transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

					transform.Find("hand").GetComponent<SpriteRenderer>().enabled = false;



					transform.Find("brushsound").GetComponent<AudioSource>().volume = 1f;

					

					// The paste is hidden by alpha 0 rather than by disabling its renderer.
					// Level3TouchEnded re-checks the enabled flag to decide whether to restore the
					// tool, and a disabled renderer would skip that restore.
					Color c = transform.Find("paste_on brush").GetComponent<SpriteRenderer>().color;

					transform.Find("paste_on brush").GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 0);

				}else{

					toothpasteminigame.SetActive(true);

				}

			}



			if(gameObject.name == "tongue cleaner_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				isdragging = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

			}



			if(gameObject.name == "gum cleaner_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;



				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				// Also shows the drag sprite's own first child, and starts the drill sound that
				// Level3TouchEnded stops.
				transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				isdragging = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

				transform.Find("drillsound").GetComponent<AudioSource>().Play();

			}

		}//end if

		

	}//end void Level3TouchBegan()

	

	

	void Level3TouchMove(){

		if(Application.loadedLevelName == "Level3"){

		}

		

	}//end void Level3TouchMove()

	

	void Level3TouchEnded(){

		if(Application.loadedLevelName == "Level3"){

			if(gameObject.name == "mouth freshener spray_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

			}



			if(gameObject.name == "toothbrush_minigame_panel"){

				// Same gate as on press; alpha goes back to 1 so the paste shows on the idle brush
				// again.
				if(transform.Find("paste_on brush").GetComponent<SpriteRenderer>().enabled){

                    transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



					GetComponent<SpriteRenderer>().enabled = true;

					transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

					isdragging = false;

					transform.localPosition = startpoint;

					transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

					transform.Find("brushsound").GetComponent<AudioSource>().volume = 0f;

					

					Color c = transform.Find("paste_on brush").GetComponent<SpriteRenderer>().color;

					transform.Find("paste_on brush").GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 1f);



				}//end if

			}



			if(gameObject.name == "tongue cleaner_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

			}



			if(gameObject.name == "gum cleaner_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.Find("drillsound").GetComponent<AudioSource>().Stop();

			}

		}//end if

		

	}//end void Level3TouchEnded()







	void Level4TouchBegan(){

		if(Application.loadedLevelName == "Level4"){

			// Level4's gum cleaner uses the child named gum cleaner_a instead of child 0, at order
			// 15, with that child's own child at order 12 beneath it.
			if(gameObject.name == "gum cleaner_panel"){

				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				GetComponent<SpriteRenderer>().enabled = false;

				transform.Find("gum cleaner_a").GetComponent<SpriteRenderer>().enabled = true;

				transform.Find("gum cleaner_a").GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				transform.Find("gum cleaner_a").GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 12;



				isdragging = true;

				transform.Find("gum cleaner_a").GetComponent<SpriteRenderer>().sortingOrder = 15;

				transform.Find("drillsound").GetComponent<AudioSource>().Play();

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

			}



			// Same as the Level1 pipe: clamped drag at order 15. Only this object sets flagclamp
			// in Level4, and nothing in Level4 clears it.
			if(gameObject.name.Equals("mouth water sucking pipe")){

				GetComponent<Animator>().enabled = false;

				transform.localScale = Vector2.one;

				isdragging = true;

				flagclamp = true;

				GetComponent<SpriteRenderer>().sortingOrder = 15;



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

			}



			// Same as the Level1 tooth fixing press, refused while TeethGrid is active.
			if(gameObject.name == "tooth fixing tool_panel" && 

			   TeethGrid.activeSelf == false

			   ){

				GetComponent<SpriteRenderer>().enabled = false;

				transform.localScale = Vector2.one;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

				

				isdragging = true;

				GetComponent<Animator>().enabled = false;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;

				transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 15;



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

			}



			// The x-ray tool hides its own sprite and moves the x-ray window onto itself with the
			// SpriteMask on; its scale is not reset.
			if(gameObject.name.Equals("tooth xray tool_panel")){

				GetComponent<SpriteRenderer>().enabled = false;

				GetComponent<Animator>().enabled = false;

				isdragging = true;



				xraywindow.transform.position = transform.position;

				xraywindow.GetComponent<SpriteMask>().enabled = true;



                transform.Find("xraysound").GetComponent<AudioSource>().Play();

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

			}

		}//end if

		

	}//end void Level4TouchBegan()

	



	void Level4TouchMove(){

		if(Application.loadedLevelName == "Level4"){

			// Same hole test as Level1TouchMove, over the same teethArr.
			if(gameObject.name == "tooth fixing tool_panel"){

				Vector3 holePos;

				GameObject toothfixinghole = transform.GetChild(1).transform.gameObject;

				holePos = toothfixinghole.transform.position;

				

				for(int i=0; i<teethArr.Count ; i++){

					GameObject mouthpart = teethArr[i];

					GameObject dirt = mouthpart.transform.GetChild(0).gameObject;

					if(dirt.GetComponent<Animator>().enabled){

						if(mouthpart.GetComponent<BoxCollider2D>().bounds.Contains(new Vector2(holePos.x, holePos.y)) 

						   && mouthpart.GetComponent<BoxCollider2D>().enabled ){

							mouthpart.GetComponent<BoxCollider2D>().enabled = false;



							Color c = mouthpart.transform.Find("arrow").GetComponent<SpriteRenderer>().color;

							mouthpart.transform.Find("arrow").GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 0);



							isdragging = false;



							transform.position = startpoint;



							GetComponent<SpriteRenderer>().enabled = true;

							transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

							transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;



							TeethGrid.SetActive(true);

							print("show teeth");



							toothSelected = mouthpart;

							
						}//end if

					}// end if

				}//end for

			}//end if



			// OnMouseDrag has already moved the tool this frame, so the window tracks the tool at
			// its pointer offset.
			if(gameObject.name == "tooth xray tool_panel"){

				xraywindow.transform.position = transform.position;

			}

		}//end if

		

	}//end void Level4TouchMove()

	

	void Level4TouchEnded(){

		if(Application.loadedLevelName == "Level4"){

			if(gameObject.name == "gum cleaner_panel"){



				GetComponent<SpriteRenderer>().enabled = true;

				transform.Find("gum cleaner_a").GetComponent<SpriteRenderer>().enabled = false;

				transform.Find("gum cleaner_a").GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				transform.Find("gum cleaner_a").GetComponent<SpriteRenderer>().sortingOrder = zorder;

				// The inner child goes to order 10, not back to 12.
				transform.Find("gum cleaner_a").GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;



				isdragging = false;

				transform.localPosition = startpoint;

				transform.Find("drillsound").GetComponent<AudioSource>().Stop();



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;

			}



			// Pipe release as in Level1: order 10 and back to startpoint.
			if(gameObject.name == "mouth water sucking pipe"){



				GetComponent<SpriteRenderer>().sortingOrder = 10;

				transform.localPosition = startpoint;



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;

			}



			if(gameObject.name == "tooth fixing tool_panel"){



				GetComponent<SpriteRenderer>().enabled = true;

				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;

				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = zorder;

				transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = zorder;



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;

			}



			// Turns the mask off and stops the x-ray sound that started on press.
			if(gameObject.name == "tooth xray tool_panel"){

				GetComponent<SpriteRenderer>().enabled = true;

				xraywindow.transform.position = transform.position;

				xraywindow.GetComponent<SpriteMask>().enabled = false;

				isdragging = false;

				transform.localPosition = startpoint;



                transform.Find("xraysound").GetComponent<AudioSource>().Stop();

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;

			}



			// There is no Level4 press branch for this name, so this only clears the flag and
			// resets the position.
			if (gameObject.name == "brace_single big_panel"){

				isdragging = false;

				transform.localPosition = startpoint;

			}

		}//end if

		

	}//end void Level4TouchEnded()



	void Level5TouchBegan(){

		if(Application.loadedLevelName == "Level5"){

			// Swaps the idle sprite for the bracescream child and deactivates the hand icon; the
			// release handler does not reactivate the icon.
			if(gameObject.name == "braces cream_panel"){

				isdragging = true;



				GetComponent<SpriteRenderer>().enabled = false;

				transform.Find("bracescream").GetComponent<SpriteRenderer>().enabled = true;



				transform.Find("hand icon").gameObject.SetActive(false);



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

			}//end if-----



			// Keeps its own sprite but is drawn at order 20 while held; Level5TouchMove adds an
			// extra offset to it.
			if(gameObject.name == "braces_panel"){

				isdragging = true;

				GetComponent<Animator>().enabled = false;



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

				GetComponent<SpriteRenderer>().sortingOrder = 20;

			}//end if-----



			// No visual change; only enables dragging.
			if(gameObject.name == "brace_single big_panel"){

				isdragging = true;

			}



			if (gameObject.name == "bracesminigame_icon"){

				isdragging = true;

				GetComponent<Animator>().enabled = false;



                transform.Find("star").GetComponent<SpriteRenderer>().enabled = false;

				GetComponent<SpriteRenderer>().sortingOrder = 20;

			}



			// Drops the tray to order 5 and makes sure it is active; the release raises it to 20.
			if (gameObject.name == "braces"){

				isdragging = true;



				tray.GetComponent<SpriteRenderer>().sortingOrder = 5;



				if(!tray.activeSelf){

					tray.SetActive(true);

				}



				transform.Find("hand icon").gameObject.SetActive(false);

			}



			

		}// end if



	}//end void Level5TouchBegan()



	void Level5TouchMove(){

		if(Application.loadedLevelName == "Level5"){

			// Runs after OnMouseDrag has set the position from the pointer, so this shift is
			// applied once per frame on top of the 0.3 offset. With flagclamp false in Level5,
			// these tools sit 0.8 left of and 0.8 above the pointer.
			if(gameObject.name.Equals("brace_single big_panel")){

				transform.position += new Vector3(-0.5f, 0.5f, 0);

			}



			if(gameObject.name.Equals("braces_panel")){

				transform.position += new Vector3(-0.5f, 0.5f, 0);

			}



			if(gameObject.name.Equals("bracesminigame_icon")){

				transform.position += new Vector3(-0.5f, 0.5f, 0);

			}

		}//end if

		

	}//end void Level5TouchMove()

	

	void Level5TouchEnded(){

		if(Application.loadedLevelName == "Level5"){

			if(gameObject.name == "braces cream_panel"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				isdragging = false;

				transform.localPosition = startpoint;

				

				GetComponent<SpriteRenderer>().enabled = true;

				transform.Find("bracescream").GetComponent<SpriteRenderer>().enabled = false;





				// Once the shared BracesFix.creamdropcount reaches 12 or more on a release, it is
				// reset to 0, so this completion block runs once per batch. A count of 13 runs it
				// and leaves 0; a count of 11 does nothing.
				if(BracesFix.creamdropcount >= 12){



					BracesFix.creamdropcount = 0;



					// If no active object has this name, Find returns null and the next member
					// access throws.
					GameObject taskcompleteparticle = GameObject.Find("taskcompleteparticle").transform.gameObject;



					taskcompleteparticle.SendMessage("TaskCompleted");



					// Needs a Staranimation component on this tool.
					GetComponent<Staranimation>().enabled = true;



					// The braces panel becomes usable one second later, through a by-name Invoke.
					Invoke("activateBracesPanel", 1f);

				}

			}//end if-----



			if(gameObject.name == "braces_panel"){

				isdragging = false;

				transform.localPosition = startpoint;

                GetComponent<SpriteRenderer>().sortingOrder = 10;

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;

			}//end if-----



			if(gameObject.name == "brace_single big_panel"){

				isdragging = false;

				transform.localPosition = startpoint;

			}



			if (gameObject.name == "bracesminigame_icon"){

                transform.Find("star").GetComponent<SpriteRenderer>().enabled = true;



				isdragging = false;

				transform.localPosition = startpoint;

				GetComponent<SpriteRenderer>().sortingOrder = 10;

			}



			if (gameObject.name == "braces"){

				isdragging = false;

				transform.localPosition = startpoint;



				// The tray moves back in front on release.
				tray.GetComponent<SpriteRenderer>().sortingOrder = 20;

			}



		}//end if

		

	}//end void Level5TouchEnded()





	/// <summary>
	/// Reached only through the delayed Invoke in Level5TouchEnded; enabling the collider lets the
	/// braces panel receive mouse events.
	/// </summary>
	void activateBracesPanel(){

		bracespanel.GetComponent<BoxCollider2D>().enabled = true;

		bracespanel.GetComponent<Animator>().enabled = true;

	}//end activateBracesPanel()



	/// <summary>
	/// Copies flagshowarrow into each arrow's renderer. A null list, or null or destroyed entries,
	/// are skipped. It is public and invoked by name, so its name must stay as it is.
	/// </summary>
	public void isArrowShowing(){

		if(arrowList != null){

			for(int i=arrowList.Count-1; i >= 0; i--){

				GameObject arrow = arrowList[i];

				if(arrow != null){

					arrow.GetComponent<SpriteRenderer>().enabled = flagshowarrow;

				}

			}//end for

		}//end if

	}



	/// <summary>
	/// Toggles barbg; called only by the Level2 throat tool branches.
	/// </summary>
	void ShowBar(bool visible){

		barbg.SetActive(visible);

	}



}//end class
