/*
 * Holds a coroutine that waits 0.7 s and then, if the tyre sits exactly at tyerPos, moves it a
 * single frame's step toward finalPos.
 */
using UnityEngine;
using System.Collections;

public class TyreMAnage : MonoBehaviour {
    private Vector3 tyerPos = new Vector3(-1.7f, -1.98f, 0);
    private Vector3 finalPos = new Vector3(-10f, -1.7f, 0);


    void Start()
    {

    }


    void Update()
    {
    }

    IEnumerator Tyres()
    {
        yield return new WaitForSeconds(0.7f);
        if (gameObject.transform.position == tyerPos)
        {
            gameObject.transform.position = Vector3.MoveTowards(transform.position, finalPos, Time.deltaTime * 40);
        }
    }
}
