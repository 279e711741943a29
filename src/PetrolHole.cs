/*
 * Fills a fuel gauge while something stays inside this trigger. The filling sound stops on exit,
 * and the audio source is disabled once the gauge is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetrolHole : MonoBehaviour
{
    public Sprite open1;
    public Sprite close1;
    public Image hFront;
    bool filling = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (filling == true)
        {
            // Image clamps fillAmount at 1, so at 0.004 per frame an empty gauge fills in 250
            // frames.
            hFront.fillAmount += 0.004f;
        }
        else if (filling == false)
        {
            hFront.fillAmount = hFront.fillAmount;
        }

        if (hFront.fillAmount >= 1)
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        filling = true;
        GetComponent<AudioSource>().Play();

    }
    void OnTriggerExit2D()
    {
        GetComponent<AudioSource>().Stop();
        filling = false;

    }

}
