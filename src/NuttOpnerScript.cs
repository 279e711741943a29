/*
 * Drives the draggable tool for the tyre-removal step. While held it follows the pointer; when
 * released it returns to its rest point; once both tyres sit at posOut1 it slides off to the
 * right. OnMouseDown and OnMouseUp set the drag flag that Update reads each frame, and they show
 * the hint arrows for up to duration seconds or hide them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class NuttOpnerScript : MonoBehaviour
{

    bool drag = false;
    Vector3 pos = new Vector3(-2.3f, 2.8f, 0);
    Vector3 exitOffset = new Vector3(-10, 0, 0);
    public GameObject tyre1;
    public GameObject tyre2;
    Vector3 posOut1 = new Vector3(4.5f, -1.69f , 0);
    public GameObject soundM;
    public List<GameObject> arrows;
    public float duration;
    private Coroutine m_coroutine;

    void OnMouseDown()
    {
        if (m_coroutine != null)
        {
            StopCoroutine(m_coroutine);
        }
     
        m_coroutine = StartCoroutine(ArrowSequence());
        drag = true;
    }

    void OnMouseUp()
    {
        
        foreach (var a in arrows)
        {
            a.SetActive(false);
        }

        drag = false;
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<AudioSource>().Play();

    }

    // Update is called once per frame
    void Update()
    {
        // Vector3 equality is approximate, so both tyres must be within a tiny distance of (4.5,
        // -1.69). The exit target is re-based 10 units right each frame, which moves the tool
        // right at 15 units per second.
        if (drag == false && this.tyre1.transform.position == posOut1 && tyre2.transform.position == posOut1)
        {
            soundM.SetActive(true);
            transform.position = Vector3.MoveTowards(transform.position, transform.position - exitOffset, Time.deltaTime * 15);
            StartCoroutine(OpenerOut());

        }
        else if (drag)
        {
            Vector3 screenToCamSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(screenToCamSpace.x + 0.4f, screenToCamSpace.y);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 10);
        }
    }

    IEnumerator OpenerOut()
    {
        yield return new WaitForSeconds(1f);
    }
    IEnumerator ArrowSequence()
    {
        foreach (var a in arrows)
        {


            a.SetActive(true);
        }
        yield return new WaitForSeconds(duration);
        foreach (var a in arrows)
        {

            a.SetActive(false);
        }
    }
}
