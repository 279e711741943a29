using UnityEngine;

public class SelfScript : MonoBehaviour {
	public float lifeTime;
	// Use this for initialization
	void Start () {
		// The object removes itself lifeTime seconds after it spawns; at zero it goes at the end
		// of the frame.
		Destroy (gameObject, lifeTime);
	}

}
