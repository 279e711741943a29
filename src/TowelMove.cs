/*
 * Lets the player drag an object until an Image's fill reaches 1. Then, once released, it moves
 * right and plays a star effect and completion sound once. After 1 s it destroys the dirt object,
 * enables the nut opener's script and destroys itself, and between drags it returns to the origin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TowelMove : MonoBehaviour
{
    public GameObject soundM;
    private bool drag;
    public GameObject hBack;
    public Image front;
    private Vector3 pos = new Vector3 (0, 0, 0); 
    private Vector3 exitOffset = new Vector3 (4, 0, 0);
    public GameObject hButton;
    public AudioSource taskcompleteSound;
    public GameObject starparticle;
    private bool flagParticle=true;
    void OnMouseDown ()
    {
        hBack.SetActive (true);
        drag = true;

        // The child waterparticle draws on the ForeGround layer at order 6 while dragged and goes
        // back to Default at -1 on release.
        transform.Find ("waterparticle").GetComponent<Renderer> ().sortingOrder=6;
        transform.Find ("waterparticle").GetComponent<Renderer> ().sortingLayerName="ForeGround";

        GetComponent<AudioSource> ().Play ();
    }

    void OnMouseUp ()
    {
        GetComponent<AudioSource> ().Stop ();
        hBack.SetActive (false);
        drag = false;
        transform.Find ("waterparticle").GetComponent<Renderer> ().sortingOrder=-1;
        transform.Find ("waterparticle").GetComponent<Renderer> ().sortingLayerName="Default";
    }

    void Start ()
    {
        hButton.SetActive (true);

    }

    void Update ()
    {
        if (!drag && front.fillAmount >= 1)
        {
			// The target is always 4 units ahead, so the object keeps moving right at 15 units per
			// second.
			transform.position = Vector3.MoveTowards (transform.position, transform.position + exitOffset, Time.deltaTime * 15f);
            soundM.SetActive (true);
            StartCoroutine ("TowelOut");

			// flagParticle limits the star particle and sound to the first completed frame.
			if (flagParticle) {
				flagParticle=false;
				Instantiate(starparticle,Vector2.zero,Quaternion.identity);
				//play audio
				taskcompleteSound.Play();
			}
        }

        else if (drag)
        {
            Vector3 worldpoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            transform.position = new Vector2 (worldpoint.x, worldpoint.y);
        }

        else
        {
			transform.position = Vector3.MoveTowards (transform.position, pos, Time.deltaTime * 10f);
        }
    }

    IEnumerator TowelOut ()
    {
        yield return new WaitForSeconds (1f);
        Destroy (GameObject.Find ("Ambulance_dirt"));
        GameObject.Find ("nut_opener").GetComponent<NuttOpnerScript> ().enabled = true;
        soundM.SetActive (false);
        Destroy (gameObject);
       
    }
}
