/*
 * When it sits exactly at tyerPos1, the tyre plays SoundObject's sound and moves one step toward
 * finalPos; after that the position no longer matches.
 */
using UnityEngine;

public class tyre1 : MonoBehaviour
{
    private Vector3 tyerPos1 = new Vector3(1.66f, -1.98f, 0);
    private Vector3 finalPos = new Vector3(4.42f, -1.7f, 0);

    void Start()
    {

    }


    void Update()
    {
        if (transform.position == tyerPos1)
        {
            GameObject.Find("SoundObject").GetComponent<AudioSource>().Play();
            transform.position = Vector3.MoveTowards(transform.position, finalPos, Time.deltaTime * 30);
        }
    }
}
