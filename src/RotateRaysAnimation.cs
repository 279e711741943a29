using UnityEngine;
using System.Collections.Generic;

public class RotateRaysAnimation : MonoBehaviour {
public List<Sprite>  numberSprtList;
public GameObject number ;
public int levelnumber;

	// Use this for initialization
	void Start () {
		// After two seconds, loads Map through AutoFade with a black fade.
		Invoke("GotoMap",2.0f);
		// levelnumber indexes numberSprtList directly, so it must be below the list count.
		number.GetComponent<SpriteRenderer> ().sprite = numberSprtList[levelnumber];
	
	}

	void GotoMap(){
		AutoFade.LoadLevel ("Map", 1, 0.5f, Color.black);

	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.back * Time.deltaTime * 100f);
	}
}
