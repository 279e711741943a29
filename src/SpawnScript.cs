/*
 * Spawns copies of the fruit prefab without end, one every 1 to 2 seconds, at a random x across
 * the view and at the prefab's own y.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpawnScript : MonoBehaviour {

	public GameObject fruit;
	private float maxWidth;
	
	public Text timer;
	private float timeLeft;
	

	void Start () {
	
		Vector3 upperCorner = new Vector3(Screen.width,Screen.height,0);
		// The world x of the screen's top-right pixel gives maxWidth, and spawns range over
		// -maxWidth..maxWidth around x = 0.
		Vector3 screenWidth = Camera.main.ScreenToWorldPoint(upperCorner);
		maxWidth = screenWidth.x;

		StartCoroutine(Spawn());
	}

    void FixedUpdate()
    {
    }

	void Update () {
	}

	IEnumerator Spawn(){

		while (true) {

			Vector3 spawnPosition = new Vector3 (Random.Range (-maxWidth, maxWidth), fruit.transform.position.y, 0);
			Quaternion spawnRotation = Quaternion.identity;
			Instantiate (fruit, spawnPosition, spawnRotation);
			yield return new WaitForSeconds( Random.Range (1f,2f));
		}

	}	
}
