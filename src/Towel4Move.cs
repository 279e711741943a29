/*
 * Lets the player drag an object while an Image fills elsewhere; once the fill reaches 1 on
 * release it slides right, turns on the cotton object and destroys itself, and otherwise it glides
 * back to a fixed position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Towel4Move : MonoBehaviour
{
    private AudioSource[] sounds;
    private AudioSource sound1, sound2;
    private bool drag;
    public GameObject cotton;
    public GameObject hBack;
    public Image front;
    private Vector3 posIn = new Vector3 (-2.43f, 2.6f, 0); 
    private Vector3 exitOffset = new Vector3 (10, 0, 0);
    public GameObject hButton;
    public GameObject FaceExpressionObject;
    public AudioSource taskCompleteSound;

    void Start ()
    {
        // Needs two AudioSources on the object: the first plays during drags, the second at start
        // and again when the object exits.
        sounds = GetComponents<AudioSource> ();
        sound1 = sounds [0];
        sound2 = sounds [1];
        sound2.Play ();
        hButton.SetActive (true);
        AddMap.flaginterstitial = true;
    }

    void OnMouseDown ()
    {
        sound1.Play ();
        // Because playOnAwake is set, enabling the second source again in Update replays it.
        sound2.playOnAwake = true;
        sound2.enabled = false;
        hBack.SetActive (true);
        drag = true;
    }

    void OnMouseUp ()
    {
        sound1.Stop ();
        hBack.SetActive (false);
        drag = false;
        if (!drag && front.fillAmount >= 1)
        {
            taskCompleteSound.Play ();
        }

    }

    void Update ()
    {
        if (!drag && front.fillAmount >= 1)
        {
            transform.position = Vector3.MoveTowards (transform.position, transform.position + exitOffset, Time.deltaTime * 20f);
            sound2.enabled = true;
            // Wait is started on every exit frame, and the first one destroys the object 0.5 s
            // later.
            StartCoroutine ("Wait");
        }

        else if (drag)
        {
            Vector3 worldpoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            transform.position = new Vector2 (worldpoint.x, worldpoint.y);
        }

        else if (!drag)
        {
            transform.position = Vector3.MoveTowards (transform.position, posIn, Time.deltaTime * 15f);
        }
    }

    IEnumerator Wait ()
    {
        yield return new WaitForSeconds (0.5f);
        cotton.SetActive (true);
        Destroy (gameObject);
    }
}
