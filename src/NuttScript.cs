/*
 * Loosens a wheel nut on any trigger contact: the sound and animation start, and two seconds later
 * the nut drops under physics, its collider turns off and the punctured tyre object is swapped for
 * tyerLow. tyreCount is a static counter shared by every instance, and NutScript1 raises it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NuttScript : MonoBehaviour
{
    public static int tyreCount;
    public GameObject tyerLow;
    Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().enabled = true;
        StartCoroutine(NuttsOpen());

    }

    void OnTriggerExit2D()
    {

        GetComponent<AudioSource>().Stop();
    }

    IEnumerator NuttsOpen()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<Collider2D>().enabled = false;
        rb = GetComponent<Rigidbody2D>();
        rb.isKinematic = false;
        GameObject tyreobj = GameObject.Find("tyre puncture_ambulance");
        if (tyreobj != null)
        {
            tyreobj.SetActive(false);
        }
        tyerLow.SetActive(true);
    }
}
