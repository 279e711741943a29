/*
 * Lets the player drag the plaster piece while hint items blink every 0.3 seconds. Releasing stops
 * the blinking, snaps the piece to startpoint and hides the items one second later through
 * hideArrow. hBack shows only while dragging, and one second after Start the "TrayPlast" audio
 * source is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlastMange : MonoBehaviour
{
    Vector3 trayPosIn = new Vector3(-2.66f, -2.15f, 0);
    Vector3 trayPosOut = new Vector3(-5.10f, -2.15f, 0);
    Vector3 startpoint = new Vector3(0.94f, -0.03f, 0);
    Vector3 traypos;
    public GameObject tray;
    bool drag = false;
    public GameObject hBack;
    public List<GameObject> items;

    void Start()
    {
        StartCoroutine(StopAudio());
    }

    void OnMouseDown()
    {
        OnOff();
        InvokeRepeating("OnOff",0.1f,0.3f);
        drag = true;
    }

    void OnMouseUp()
    {
        // CancelInvoke comes before the new Invoke, so only the blinking is cancelled and
        // hideArrow still runs one second later.
        CancelInvoke();
        drag = false;
        Invoke("hideArrow",1);
        transform.localPosition = startpoint;
    }

    void Update()
    {
        if (drag == false)
        {
            hBack.SetActive(false);
            traypos = trayPosIn;
        }
        if (drag)
        {
            hBack.SetActive(true);
            Vector3 screenToCamSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(screenToCamSpace.x, screenToCamSpace.y);

        }
    }

    IEnumerator StopAudio()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("TrayPlast").GetComponent<AudioSource>().enabled = false;
    }

    void hideArrow()
    {
        foreach (var a in items)
        {
            a.SetActive(false);
        }
    }

    void OnOff()
    {
        foreach (var a in items)
        {
            a.SetActive(!a.activeSelf);
        }
    }
    

}
