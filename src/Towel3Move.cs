/*
 * Drags an object with the pointer, and once the dust material's alpha reaches 0 while it is
 * released, slides it away, destroys the dust, shows the cream and destroys itself; otherwise it
 * glides back to a fixed spot.
 */
using UnityEngine;
using System.Collections;

public class Towel3Move : MonoBehaviour
{
	
    private bool drag;
    public GameObject dSound;
    public GameObject dust;
    public GameObject cream;
    public GameObject back;
    private Vector3 pos = new Vector3 (-2.3f, 2.58f, 0); 
    private Vector3 posOut = new Vector3 (-10, 0, 0);
    public GameObject FaceExpressionObject;

    void OnMouseDown ()
    {

        // With playOnAwake set, disabling the source here lets the re-enable in Update start its
        // clip again.
        GetComponent<AudioSource> ().playOnAwake = true;
        GetComponent<AudioSource> ().enabled = false;
        back.SetActive (true);
        dSound.SetActive (true);
        drag = true;
    }

    void OnMouseUp ()
    {
        back.SetActive (false);
        dSound.SetActive (false);
        drag = false;
        if (!drag)
        {
            if (dust.GetComponent<Renderer> ().material.color.a <= 0f)
            {
            }
        }
    }

    void Start ()
    {
        GetComponent<AudioSource> ().Play ();
    }

    void Update ()
    {
        if (!drag && dust.GetComponent<Renderer> ().material.color.a <= 0f)
        {
            GetComponent<AudioSource> ().enabled = true;
            // Subtracting posOut moves it toward +x at 20 units per second; Wait is restarted on
            // each such frame, and the first one to finish destroys this object.
            transform.position = Vector3.MoveTowards (transform.position, transform.position - posOut, Time.deltaTime * 20f);
            StartCoroutine ("Wait");
        }
        else if (drag)
        {
            Vector3 worldpoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            gameObject.transform.position = new Vector2 (worldpoint.x, worldpoint.y);
        }
        else
        {
            transform.position = Vector3.MoveTowards (transform.position, pos, Time.deltaTime * 15f);
        }
    }

    IEnumerator Wait ()
    {
        yield return new WaitForSeconds (0.5f);
        Destroy (dust);
        cream.SetActive (true);
        Destroy (gameObject);
    }
}
