/*
 * Slides this object toward an in position, and once the shared count reaches three, waits half a
 * second and then slides it off to the left.
 */
using UnityEngine;
using System.Collections;

public class FruitTraScript : MonoBehaviour {
	
	private Vector3 posIn = new Vector3(-2.54f,-2.6f,0);
	private Vector3 posOut = new Vector3(-5.13f,-2.6f,0);
	private Vector3 position;

	public static int count;

	void Start () {
		
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(count>=3) {
			
			StartCoroutine(Wait());
		}
		else {
			
			position = posIn;
		}
		
		transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime * 15f);

		// Exact equality holds once MoveTowards reaches posIn, and the object named spoon-filled
		// is then destroyed.
		if (transform.position == posIn) {
			Destroy(GameObject.Find("spoon-filled"));
		}
		
	}
	
	IEnumerator Wait() {
		
		yield return new WaitForSeconds(0.5f);
		position = posOut;
	}
}
