/*
 * An x-ray tool that follows the pointer while held, with a sound, and glides to posIn when
 * released. On touching a BG-tagged collider, it hands off to XrayToolScritp. It also turns off
 * this script and the held sound, sends the ring behind, and disables the patient's collider,
 * which Start had enabled.
 */
using UnityEngine;
using DG.Tweening;

public class xray1 : MonoBehaviour
{

    private Collider2D[] colls;
    private Collider2D coll2;
    public GameObject ring;
    private bool drag;

    private AudioSource[] sounds;
    private AudioSource sound1;
    private AudioSource sound2;
    public GameObject hButton;

    private Vector3 posIn = new Vector3(-2.067f, 2.063f, 0);

    void OnMouseDown()
    {
        sound2.Play();
        // The second collider is a trigger only while held, so trigger contacts are reported
        // during the drag.
        coll2.isTrigger = true;
        drag = true;
    }
    void OnMouseUp()
    {
        sound2.Stop();
        coll2.isTrigger = false;
        // Release also clears isTrigger on the first collider.
        GetComponent<Collider2D>().isTrigger = false;
        drag = false;

    }
    // Use this for initialization
    void Start()
    {

        sounds = GetComponents<AudioSource>();

        sound1 = sounds[0];
        sound2 = sounds[1];
        sound1.Play();
        // The object needs two Collider2Ds and two AudioSources; index 1 of each is the one used
        // for dragging.
        colls = GetComponents<Collider2D>();
        coll2 = colls[1];

        GameObject.Find("DoctorKids_character_kid boy 1").GetComponent<Collider2D>().enabled = true;
        // The ring is drawn at order 3 while this tool is active and moved to -5 at hand-off.
        ring.GetComponent<Renderer>().sortingOrder = 3;
        hButton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (!drag)
        {
            transform.position = Vector3.MoveTowards(transform.position, posIn, Time.deltaTime * 15);
        }
        if (drag)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            transform.position = new Vector2(mousePos.x, mousePos.y);

        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "BG")
        {
            ring.GetComponent<Renderer>().sortingOrder = -5;
            GetComponent<xray1>().enabled = false;
            sound2.enabled = false;
            GetComponent<XrayToolScritp>().enabled = true;
            GameObject.Find("DoctorKids_character_kid boy 1").GetComponent<Collider2D>().enabled = false;
        }
    }
}
