/*
 * Lets the player drag the plaster piece while hint items blink. Pressing toggles the items at
 * once, then again every 0.3 seconds starting after 0.1 seconds. Releasing hides them all, stops
 * the blinking and snaps the piece back to startpoint. hBack is shown only while dragging, and one
 * second after Start the audio on "TrayPlast" is disabled if that object exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlastManage4 : MonoBehaviour
{
    Vector3 trayPosIn = new Vector3(-2.98f, -2.14f, 0);
    Vector3 trayPosOut = new Vector3(-5.25f, -2.14f, 0);
    Vector2 startpoint = new Vector2(0.89f, -0.02f);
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
        InvokeRepeating("OnOff", 0.1f, 0.3f);
        drag = true;
    }

    void OnMouseUp()
    {
        foreach (var a in items)
        {
            a.SetActive(false);
        }
        CancelInvoke();
        drag = false;
        transform.localPosition = startpoint;
    }

    void Update()
    {
        if (drag == false)
        {
            hBack.SetActive(false);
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
        if (GameObject.Find("TrayPlast") != null)
        {
            GameObject.Find("TrayPlast").GetComponent<AudioSource>().enabled = false;

        }
    }

    void OnOff()
    {
        foreach (var a in items)
        {
            // Each item flips its own state, so items that start out alike blink together.
            a.SetActive(!a.activeSelf);
        }
    }

}
