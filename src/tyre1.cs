using UnityEngine;

public class tyre1 : MonoBehaviour
{
    private Vector3 tyerPos1 = new Vector3(1.66f, -1.98f, 0);
    private Vector3 finalPos = new Vector3(4.42f, -1.7f, 0);
    private bool rolling;

    void Start()
    {

    }


    void Update()
    {
        // The sound plays once at tyerPos1; from there the tyre rolls on to finalPos.
        if (transform.position == tyerPos1)
        {
            GameObject.Find("SoundObject").GetComponent<AudioSource>().Play();
            rolling = true;
        }
        if (rolling)
            transform.position = Vector3.MoveTowards(transform.position, finalPos, Time.deltaTime * 30);
    }
}
