/*
 * Drives the petrol nozzle: dragging opens the tank cap sprite and moves the nozzle with the
 * pointer, and releasing closes the cap and sends the nozzle home. Update picks one motion per
 * frame in this priority order: touched background, full gauge, dragging, then return to posIn.
 * When the gauge is full and the nozzle is released, it slides off, turns off the cap and
 * background colliders, and after 0.4 seconds enables the welding tool script. Start turns on the
 * background and cap colliders that this step relies on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetrolHandle : MonoBehaviour
{
    public Sprite open2;
    public Sprite holeClose;
    bool drag = false;
    bool touchedBackground = false;
    Vector3 posIn = new Vector3(0.5f, -5.93f, 0);
    Vector3 posOut = new Vector3(-10, 0, 0);
    public Image front;
    public GameObject soundM;
    public GameObject hBAck;

    void OnMouseDown()
    {
        hBAck.SetActive(true);
        GameObject.Find("petrol_place_closed").GetComponent<SpriteRenderer>().sprite = open2;
        drag = true;
    }

    void OnMouseUp()
    {
        hBAck.SetActive(false);
        GameObject.Find("petrol_place_closed").GetComponent<SpriteRenderer>().sprite = holeClose;
         drag = false;
        // Releasing clears touchedBackground, so a BG contact only sends the nozzle home until the next
        // release.
        touchedBackground = false;

    }

    void Start()
    {
        GameObject.Find("background").GetComponent<Collider2D>().enabled = true;
        GetComponent<AudioSource>().Play();
        GameObject.Find("petrol_place_closed").GetComponent<Collider2D>().enabled = true;
    }

    void Update()
    {

        // touchedBackground is set when the dragged nozzle touches the BG-tagged area, pulling it back to rest.
        if (touchedBackground)
        {
            transform.position = Vector3.MoveTowards(transform.position, posIn, Time.deltaTime * 10);
        }
        else if (drag == false && front.fillAmount >= 1)
        {
            // posOut is (-10,0,0), so the target is 10 units to the right each frame and the
            // nozzle moves right at 20 units per second.
            transform.position = Vector3.MoveTowards(transform.position, transform.position - posOut, Time.deltaTime * 20);
            GameObject.Find("petrol_place_closed").GetComponent<Collider2D>().enabled = false;
            soundM.SetActive(true);
            GameObject.Find("background").GetComponent<Collider2D>().enabled = false;
            StartCoroutine(Welding());
        }
        else if (drag)
        {

            Vector3 screenToCamSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Places the nozzle 1 unit left of and 2 units below the pointer.
            transform.position = new Vector2(screenToCamSpace.x - 1, screenToCamSpace.y - 2);

        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, posIn, Time.deltaTime * 10);
        }
    }

    IEnumerator Welding()
    {
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("welder_tool").GetComponent<WeldingScritp>().enabled = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "BG")
        {
            touchedBackground = true;
        }
    }
}
