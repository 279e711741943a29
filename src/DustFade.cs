/*
 * Each 2D trigger entry fades this sprite's material by 0.03 alpha and advances the front progress
 * image by the same step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DustFade : MonoBehaviour {


	public UnityEngine.UI.Image front;


	void OnTriggerEnter2D(Collider2D other){
		// Once alpha reaches zero or below, further entries leave both the sprite and the bar
		// unchanged.
		if (GetComponent<Renderer> ().material.color.a > 0) {
			var alpha = GetComponent<Renderer> ().material.color.a;
			alpha -=0.03f;
			GetComponent<Renderer> ().material.color = new Color (1, 1, 1, alpha);
			front.fillAmount += 0.03f;
		}
	}



}
