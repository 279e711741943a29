/*
 * Tightens a nut when the opener touches it: only a collider tagged "opner" counts, and it plays
 * the sound and animation; after 1.5 seconds the animator and this collider are switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NutTightScript : MonoBehaviour
{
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
        if (other.tag == "opner" && other.tag != "Tyre")
        {
            GetComponent<AudioSource>().Play();
            GetComponent<Animator>().enabled = true;
            StartCoroutine(Nut());
        }
    }


    IEnumerator Nut()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponent<Animator>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
    }
}
