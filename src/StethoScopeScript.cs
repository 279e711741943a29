/*
 * The player drags a stethoscope onto a trigger area, and front fills while both hold. Releasing
 * it before the fill completes returns it toward posIn. Releasing it after the fill completes
 * slides it away and, after 0.5 seconds, switches which of the kid's colliders is active and shows
 * the thermometer.
 */
using UnityEngine;
using System.Collections;


using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StethoScopeScript : MonoBehaviour
{
    AudioSource[] sounds;
    AudioSource sound2;
    Collider2D[] colls;
    Collider2D coll1;
    Collider2D coll2;
    private Vector3 posIn = new Vector3(1.37f, -7.27f, 0);
    private Vector3 posOut = new Vector3(0, -10, 0);
    public GameObject hButton;
    public GameObject thermoMeter;
    public GameObject back;
    public Image front;
    bool drag = false;
    bool touching = false;
    public GameObject ring;
    public GameObject FaceExpressionObject;
    void OnMouseDown()
    {
        GetComponent<AudioSource>().playOnAwake = true;
        // GetComponent returns the first AudioSource. With playOnAwake set, enabling it again
        // after the fill completes plays it.
        GetComponent<AudioSource>().enabled = false;

        back.SetActive(true);
        ring.SetActive(true);
        ring.GetComponent<Renderer>().sortingOrder = 2;
        drag = true;

    }
    void OnMouseUp()
    {
        sound2.Pause();
        back.SetActive(false);

        ring.GetComponent<Renderer>().sortingOrder = 0;
        drag = false;


        if (drag == false && front.fillAmount >= 1)
        {

        }

    }
    void Start()
    {
        // The named object must exist, be active and carry at least two Collider2D components, and
        // this object needs at least two AudioSources.
        colls = GameObject.Find("DoctorKids_character_kid boy 1").GetComponents<Collider2D>();
        coll1 = colls[0];
        coll2 = colls[1];
        sounds = GetComponents<AudioSource>();
        sound2 = sounds[1];
        hButton.SetActive(true);
       GetComponent<AudioSource>().Play();

        AddMap.flaginterstitial = true;
       
    }

    void Update()
    {
        if (touching == true && drag == true)
        {
            // The fill grows 0.005 per frame, so an empty bar fills in 200 frames of contact.
            // Image.fillAmount stays within 0 to 1.
            front.fillAmount = front.fillAmount + 0.005f;
        }
        else if (touching == false && drag == false)
        {
            front.fillAmount = front.fillAmount;
        }



        // MoveTowards lands exactly on posIn, so this collider is enabled once the return trip
        // finishes.
        if (GetComponent<Transform>().position == posIn)
        {
            GetComponent<Collider2D>().enabled = true;
        }
        if (drag == false && front.fillAmount >= 1)
        {
            GetComponent<AudioSource>().enabled = true;
            Destroy(ring);
            // The target is recomputed from the current position every frame, so the object keeps
            // moving down at 15 units per second rather than stopping.
            GetComponent<Transform>().position = Vector3.MoveTowards(GetComponent<Transform>().position, GetComponent<Transform>().position + posOut, Time.deltaTime * 15);
            StartCoroutine(Wait());
        }
        else if (drag == true)
        {
            Vector3 mousePos;
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // These offsets make the cursor hold the stethoscope above its sprite position.
            GetComponent<Transform>().position = new Vector2(mousePos.x - 0.2f, mousePos.y - 4.7f);


        }
        else if (drag == false)
        {
            GetComponent<Transform>().position = Vector3.MoveTowards(GetComponent<Transform>().position, posIn, Time.deltaTime * 15);
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        coll1.enabled = true;
        coll2.enabled = false;
        thermoMeter.SetActive(true);
    }
    void OnTriggerEnter2D()
    {
        touching = true;
        sound2.enabled = true;
        sound2.Play();



    }
    void OnTriggerExit2D()
    {
        touching = false;
        sound2.enabled = false;
    }
}
