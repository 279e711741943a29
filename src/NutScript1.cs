using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nut that counts a loosening into the shared NuttScript.tyreCount and then drops after two
/// seconds.
/// </summary>
public class NutScript1 : MonoBehaviour
{

    Rigidbody2D rb;
    public GameObject tyerLow1;


    void OnTriggerEnter2D(Collider2D other)
    {

        GetComponent<AudioSource>().Play();
        // Counted on the first entry only: the animator is on from then, so repeated touches within
        // the two seconds add nothing.
        if (!GetComponent<Animator>().enabled)
            NuttScript.tyreCount++;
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
        rb = GetComponent<Rigidbody2D>();
        // Turning off kinematic lets gravity take the nut; its collider is then disabled so it
        // triggers no more.
        rb.isKinematic = false;
        GetComponent<Collider2D>().enabled = false;
        GameObject tyreobj = GameObject.Find("tyre puncture_ambulance 1");
        if (tyreobj != null)
        {
            tyreobj.SetActive(false);
        }
        tyerLow1.SetActive(true);

    }
}
