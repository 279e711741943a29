/*
 * Drives a draggable nut-opener tool. While held it follows the pointer; while idle it glides back
 * to its rest point; once both nut colliders are off it slides off screen and hands over to the
 * petrol tool. OnMouseDown and OnMouseUp set the drag flag that Update reads each frame, and they
 * also show or hide the hint arrows. Start turns off the two tyre colliders so the tyres can't be
 * touched while the nuts are worked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NutOpner1Script : MonoBehaviour
{
    bool drag = false;
    public GameObject nut1;
    public GameObject nut2;
    Vector3 pos = new Vector3(-2.3f, 2.8f, 0);
    Vector3 exitOffset = new Vector3(-10, 0, 0);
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

        // Any earlier arrow run is stopped first, so its delayed hide can't cut this one short.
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
        GameObject.Find("tyreForChange1").GetComponent<Collider2D>().enabled = false;
        GameObject.Find("tyreForChange2").GetComponent<Collider2D>().enabled = false;
    }

    void Update()
    {
        if (drag)
        {
            Vector3 screenToCamSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(screenToCamSpace.x + 0.4f, screenToCamSpace.y);

        }
        else if (nut1.GetComponent<Collider2D>().enabled == false && nut2.GetComponent<Collider2D>().enabled == false)
        {
            // Both nut colliders being off is the finish signal. The target is recomputed as 10
            // units further right each frame, so the tool keeps moving right at 15 units per
            // second.
            transform.position = Vector3.MoveTowards(transform.position, transform.position - exitOffset, Time.deltaTime * 15);
            soundM.SetActive(true);
            StartCoroutine(Handle());
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 10);
        }

    }
    /// <summary>
    /// Waits 0.4 seconds, then enables the PetrolHandle script on the object named "petrol_tool",
    /// which starts the next step.
    /// </summary>
    IEnumerator Handle()
    {
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("petrol_tool").GetComponent<PetrolHandle>().enabled = true;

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
