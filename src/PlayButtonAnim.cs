/*
 * Loops for as long as the object is active: the dog shows and this Image hides for 2 seconds,
 * then they swap for 1 second, giving a 3-second cycle in scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayButtonAnim : MonoBehaviour
{
    public GameObject dog;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Eyes());
    }

    IEnumerator Eyes()
    {
        while (true)
        {
            dog.SetActive(true);
            GetComponent<UnityEngine.UI.Image>().enabled = false;
            yield return new WaitForSeconds(2);
            GetComponent<UnityEngine.UI.Image>().enabled = true;
            dog.SetActive(false);
            yield return new WaitForSeconds(1);
        }
    }
}
