using UnityEngine;

public class Score : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.up * Time.deltaTime * 5f);
		// Only the first scheduled destroy matters: at 5 units/s over 0.3 s, it rises about 1.5
		// units.
		Destroy(gameObject, 0.3f);
	
	}
}
