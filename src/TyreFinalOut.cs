/*
 * Runs once two tyres are fitted. It plays SoundObject on start and follows the pointer while
 * held. Otherwise it keeps sliding left, resets TyereIn.count and starts WaitOpner.
 */
using UnityEngine;
using System.Collections;

public class TyreFinalOut : MonoBehaviour
{
    private bool
	drag;

    /// <summary>
    /// The target is recomputed from the current position every frame, so the slide has no end
    /// point.
    /// </summary>
    private Vector3 exitOffset = new Vector3(-10f, 0f, 0);

    void OnMouseDown()
    {
        drag = true;
    }

    void OnMouseUp()
    {
        drag = false;
    }
    void Start()
    {
        GameObject.Find("SoundObject").GetComponent<AudioSource>().Play();
    }

    void Update()
    {

        if (!drag)
        {
            transform.position = Vector3.MoveTowards(transform.position, transform.position + exitOffset, Time.deltaTime * 15);
            TyereIn.count = 0;
            StartCoroutine(WaitOpner());
        }
        if (drag)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(mousePos.x, mousePos.y);

        }
    }
    IEnumerator WaitOpner()
    {
        yield return new WaitForSeconds(0.4f);
        // After 0.4 s the nut opener's script is enabled again.
        GameObject.Find("nut_opener 1").GetComponent<NutOpner1Script>().enabled = true;
    }
}
