/*
 * A drag-operated welding tool. Pressing it starts its animation, its second sound and a timed
 * arrow hint, and the tool then follows the pointer. On release it springs back to pos. Each
 * release checks whether all three scratches have faded to zero alpha. If they have, the tool
 * slides off, saves progress, opens the completion dialog and, half a second later, destroys the
 * step's leftover objects. flagwelding makes completion run once and stops the spring-back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class WeldingScritp : MonoBehaviour
{

    private int miniUnlocked;
    public GameObject scratch1;
    public GameObject scratch2;
    public GameObject scratch3;

    public GameObject levelcompletedialogobj;
    public GameObject part;
    public GameObject sound;
    public GameObject tyre;
    public GameObject tyre1;
    /// <summary>
    /// This flag is set when the weld is done; it blocks both the completion check and the return
    /// to pos.
    /// </summary>
    private bool flagwelding;

    private bool drag;


    private AudioSource audio1;
    private AudioSource audio2;
    public GameObject soundM;
    private Vector3 pos = new Vector3(-1.77f, 2.8f, 0);
    private Vector3 posOut = new Vector3(-10f, 0f, 0f);

    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = true;


        // A press stops any earlier hint, so that coroutine cannot hide the new arrows before the
        // new duration is up.
        if (m_coroutine != null)
        {
            StopCoroutine(m_coroutine);
        }
        m_coroutine = StartCoroutine(ArrowSequence());


        audio2.Play();
        drag = true;
    }


    void OnMouseUp()
    {
        GetComponent<Animator>().enabled = false;
        // Releasing stops the animation and restores the idle tool sprite.
        GetComponent<SpriteRenderer>().sprite = wTool;
        foreach (GameObject arrow in arrows)
        {
            arrow.SetActive(false);
        }

        audio2.Stop();
        drag = false;
        if (!flagwelding && !drag)
        {

            // Completion needs all three scratch materials at alpha 0 or below; if any one is
            // still visible, the tool stays usable.
            if (scratch1.GetComponent<Renderer>().material.color.a <= 0)
            {
                if (scratch2.GetComponent<Renderer>().material.color.a <= 0)
                {
                    if (scratch3.GetComponent<Renderer>().material.color.a <= 0)
                    {
                        soundM.SetActive(true);
                        drag = false;
                        // A CCMoveTo sends the tool toward a point 8 units to the right;
                        // flagwelding, set below, keeps Update from pulling it back.
                        gameObject.AddComponent<CCMoveTo>().create(new Vector3(transform.position.x + 8, transform.position.y, 0), .5f, false);
                        PlayerPrefs.SetInt("SavedLeve15", 1);
                        PlayerPrefs.SetInt("showpopupicon", 1);
                        // DestroyAll waits 0.5 s, so the removals happen after the dialog below is
                        // shown.
                        StartCoroutine(DestroyAll());

                        flagwelding = true;

                        levelcompletedialogobj.SetActive(true);
                    }

                }
            }
        }
    }
    /// <summary>
    /// These hint objects are shown for duration seconds on each press and hidden on release.
    /// </summary>
    public List<GameObject> arrows;
    public float duration;

    private Coroutine m_coroutine;
    public Sprite wTool;

    void Start()
    {
        miniUnlocked = PlayerPrefs.GetInt("unlMini");
        // The object needs at least two AudioSources: index 0 plays once at start, and index 1
        // plays only while the tool is pressed.
        AudioSource[] sounds = GetComponents<AudioSource>();
        audio1 = sounds[0];
        audio2 = sounds[1];
        audio1.Play();
        // Turns off the collider on petrol_place_closed and turns on the colliders of the three
        // scratch objects for this step.
        GameObject.Find("petrol_place_closed").GetComponent<Collider2D>().enabled = false;
        GameObject.Find("scractch_1").GetComponent<Collider2D>().enabled = true;
        GameObject.Find("scractch_2").GetComponent<Collider2D>().enabled = true;
        GameObject.Find("scractch_3").GetComponent<Collider2D>().enabled = true;
    }


    // Update is called once per frame
    void Update()
    {
        if (drag)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // The (+1.5, +0.5) offset places the tool beside the pointer; the two-argument
            // constructor sets z to 0.
            transform.position = new Vector3(mousePos.x + 1.5f, mousePos.y + 0.5f);
        }
        else if (!flagwelding)
        {
            // Before completion, the released tool returns to pos at 20 units per second.
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 20);

        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {


    }


    /// <summary>
    /// Objects are found by name at run time, so an object that has been renamed is simply not
    /// found.
    /// </summary>
    IEnumerator DestroyAll()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(scratch1);
        Destroy(scratch2);
        Destroy(scratch3);
        Destroy(sound);
        Destroy(GameObject.Find("nut_opener"));
        Destroy(GameObject.Find("nut"));
        Destroy(GameObject.Find("nut 1"));
        Destroy(GameObject.Find("nut"));
        Destroy(GameObject.Find("tyre puncture_ambulance 3"));
        Destroy(GameObject.Find("tyre puncture_ambulance 2"));
        Destroy(GameObject.Find("petrol_tool"));
        Destroy(GameObject.Find("nut_opener 1"));
        Destroy(GameObject.Find("new tyre_ambulance(Clone)(Clone)"));
        Destroy(tyre);
        Destroy(tyre1);
        Destroy(GameObject.Find("SoundObject 1"));
        Destroy(GameObject.Find("SoundObject 2"));
        Destroy(GameObject.Find("SoundObject 3"));
        // Shows the particle object after the cleanup.
        part.SetActive(true);
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);

    }


    /// <summary>
    /// Shows every arrow, waits duration seconds, then hides them; OnMouseUp can hide them sooner.
    /// </summary>
    IEnumerator ArrowSequence()
    {
        foreach (GameObject arrow in arrows)
        {
            arrow.SetActive(true);
        }
        yield return new WaitForSeconds(duration);

        foreach (GameObject arrow in arrows)
        {
            arrow.SetActive(false);
        }
    }
}
