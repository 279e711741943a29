/*
 * Handles dragging the plaster piece: while it is held it follows the pointer and plast's collider
 * becomes a trigger, and when released it glides back to posIn at 15 units per second. The first
 * trigger contact starts the plaster mini-game, removes the ring, saves progress flags, and then
 * pushes this object behind the scene with its collider off, so the contact happens only once.
 * Start removes the tray after two seconds and raises the ring's draw order to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlasterMove : MonoBehaviour
{
    Vector3 posIn = new Vector3(-2.41f, 2.38f, 0);
    public GameObject part;
    public GameObject plast;
    public GameObject ring;
    public GameObject PlasterMiniGame;
    bool placed;
    int getPef;
    bool drag = false;
    public GameObject FaceExpressionObject;
    public GameObject tray;

    void OnMouseDown()
    {
        plast.GetComponent<Collider2D>().isTrigger = true;
        drag = true;
    }

    void OnMouseUp()
    {
        plast.GetComponent<Collider2D>().isTrigger = false;
        drag = false;
    }
    void Start()
    {
        Destroy(tray,2f);
        plast.SetActive(true);
        ring.GetComponent<Renderer>().sortingOrder = 3;
    }

    // Update is called once per frame
    void Update()
    {
        if (drag)
        {
            Vector3 screenToCamSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(screenToCamSpace.x - 0.5f, screenToCamSpace.y + 0.5f);

        }
        else if (drag == false)
        {
            transform.position = Vector3.MoveTowards(transform.position, posIn, Time.deltaTime * 15);
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        PlasterMiniGame.SetActive(true);

        GetComponent<AudioSource>().Play();
        placed = true;
        Destroy(ring);
        // Both flags are written as 1 in PlayerPrefs, so they persist after the scene ends.
        PlayerPrefs.SetInt("SavedLeve5", 1);
        PlayerPrefs.SetInt("showpopupicon", 1);

        GetComponent<Collider2D>().enabled = false;
        GetComponent<Renderer>().sortingLayerName = "Default";
        GetComponent<Renderer>().sortingOrder = -5;

    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
        this.gameObject.SetActive(false);
    }
}
