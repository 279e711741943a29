/*
 * Each entry by a Cotton-tagged collider fades this wound and fills hFront; once alpha reaches
 * zero, the part object is shown.
 */
using UnityEngine;

public class WoundClean : MonoBehaviour {

	public GameObject part;
	public UnityEngine.UI.Image hFront;
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<Renderer>().material.color.a <=0 && part !=null){
			part.SetActive(true);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Cotton") {
			if(GetComponent<Renderer>().material.color.a > 0){
				var alpha = GetComponent<Renderer> ().material.color.a;
				// From full alpha, 15 entries reach zero, since 14 leave 0.02, and fill hFront by
				// about 0.34.
				alpha -=.07f;
				GetComponent<Renderer>().material.color = new Color (1,1,1,alpha);
				hFront.fillAmount +=0.0225f;
			}
		}
	}
}
