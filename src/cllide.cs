/*
 * When a Player-tagged object enters this trigger, this spawns an optional explosion, removed
 * after 2 s, and freezes the player on a dead sprite.
 */
using UnityEngine;

public class cllide : MonoBehaviour {


	public GameObject abc;

	public Sprite dead;
	public Transform explosion;


	void Start () {
	}

	void OnTriggerEnter2D (Collider2D other) {



		if(other.tag == "Player")
		{


			// The Unity object test skips the explosion when no prefab is assigned.
			if (explosion) {
				GameObject go = Instantiate(explosion, other.transform.position, other.transform.rotation).gameObject;
				Destroy(go, 2);	
			}


			// The Animator is disabled first so it can't replace the dead sprite on later frames.
			other.GetComponent<Animator>().enabled = false;
			other.GetComponent<SpriteRenderer>().sprite = dead;


			other.GetComponent<BridControlScript>().enabled = false;
			// With isTrigger off, the player's collider collides solidly instead of passing
			// through.
			other.GetComponent<Collider2D>().isTrigger = false;
		}





	}
}
