using UnityEngine;
public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
		// A new random target each frame makes the object wander with jitter.
		Vector3 q = new Vector3(Random.Range(-10,10),Random.Range(-7,7));
		transform.position=Vector3.Lerp(transform.position,q, Time.deltaTime);
	}
}
