/*
 * When a Cream-tagged collider enters, the wound plays a sound, switches to the splash sprite and
 * disables its own collider so it reacts only once. It then fades 0.01 alpha per frame. A static
 * count tallies creamed wounds.
 */
using UnityEngine;

public class WoundClear : MonoBehaviour {

	bool creamed;
    Vector3 pos;
    public Sprite splash;

    public static int count;


	// Use this for initialization
	void Start () 
	{
        // Each instance's Start sets the shared static count back to 0.
        count = 0;
        pos=gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
            if (creamed)
            {
                Color tmp = gameObject.GetComponent<Renderer>().material.color;
                // Starting from alpha 1, the fade reaches zero after 100 frames, whatever the
                // frame rate.
                tmp.a -= 0.01f;
                gameObject.GetComponent<Renderer>().material.color = tmp;
        }
       
	}
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.tag == "Cream")
        {
            GetComponent<AudioSource>().Play ();
            GetComponent<SpriteRenderer>().sprite = splash;
            GetComponent<Collider2D>().enabled = false;
            if (!gameObject.GetComponent<Collider2D>().enabled)
            {
                creamed = true;
                count++;
                Debug.Log(count);
            }
            
        }
	}
}
