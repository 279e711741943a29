/*
 * Freezes scaled game time when any collider enters this 2D trigger.
 */
using UnityEngine;

public class DeadBirdScript : MonoBehaviour {

	void OnTriggerEnter2D () {

		Time.timeScale = 0f;

	
	}

}
