/*
 * Shows the character picked in SelectionScene by enabling its body and eye-closed sprites, and
 * swaps in the alternate background for selections 4 and 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character : MonoBehaviour {
	public List<GameObject> characterArr;
	public List<GameObject> eyecloseArr;
	public Sprite christmasbackgroundsprite;
	public GameObject bg;
	void Start () {
		CreateCharacter ();
		setBackground ();
	}

	void setBackground(){
		if ((SelectionScene.characterSelected == 4) || (SelectionScene.characterSelected == 5)) {
			bg.GetComponent <SpriteRenderer>().sprite = christmasbackgroundsprite;
		}
	}
	void CreateCharacter () {
		// characterSelected counts from 1, so selection 1 maps to index 0 in both lists.
		GameObject characterObj = characterArr [SelectionScene.characterSelected-1];
		GameObject eyecloseObj = eyecloseArr [SelectionScene.characterSelected-1];
		characterObj.GetComponent <SpriteRenderer> ().enabled = eyecloseObj.GetComponent <SpriteRenderer> ().enabled = true;
	}
}
