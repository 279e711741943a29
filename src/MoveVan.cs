/*
 * Handles a level button click: it moves van to the clicked button and loads a level scene chosen
 * by the digits in the button's name.
 */
using UnityEngine;

public class MoveVan : MonoBehaviour {

	public GameObject van;

	public void onLevelClicked()
	{ 
		
		// Must run from a UI click while the clicked object is still selected; a null selection
		// throws.
		GameObject selectedLevel = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
		// Treats the button's position as screen pixels and converts it at depth 10 from the main
		// camera.
		van.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (selectedLevel.transform.position.x, selectedLevel.transform.position.y, 10)); 
		// Offsets by -0.5 on x and y; assigning a Vector2 also sets z to 0.
		van.transform.position = new Vector2 (van.transform.position.x - .5f, van.transform.position.y - .5f);
		
		// Each test is a separate if, so a name containing several of these digits issues several
		// loads. A name with none only moves the van.
		if (selectedLevel.name.Contains ("6")) {
			print("we have" + selectedLevel.name);
			AutoFade.LoadLevel("level6", 0.5f, 0.5f, Color.black);

				} 
		  if (selectedLevel.name.Contains ("7")) {
			print("we have" + selectedLevel.name);			
				AutoFade.LoadLevel("level7", 0.5f, 0.5f, Color.black);

		}
		
		  if (selectedLevel.name.Contains ("8")) {	
			print("we have" + selectedLevel.name);			
				AutoFade.LoadLevel("level8", 0.5f, 0.5f, Color.black);

		}
		  if (selectedLevel.name.Contains ("9")) {
			print("we have" + selectedLevel.name);
				AutoFade.LoadLevel("level9", 0.5f, 0.5f, Color.black);

		}
		
		  if (selectedLevel.name.Contains ("10")) {
			print("we have" + selectedLevel.name);			
				AutoFade.LoadLevel("level10", 0.5f, 0.5f, Color.black);

		}
	}
}
