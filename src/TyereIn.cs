/*
 * Drives a replacement tyre. Once both old tyres rest at posOut and the opener has moved out, the
 * tyre slides into reach and can be dragged onto wheels tagged Tyer1. Each fit restyles the wheel,
 * raises a static count and respawns this object. At two fits it turns itself off and enables
 * TyreFinalOut.
 */
using UnityEngine;

public class TyereIn : MonoBehaviour
{
    public GameObject tyre1;
    public GameObject tyre2;
    public GameObject opener;
	/// <summary>
	/// Static count shared by this object and its clones; TyreFinalOut sets it back to 0.
	/// </summary>
	public static int count ;
    public GameObject tyren1;
    public GameObject tyren2;
    public GameObject nut1;
    public GameObject nut2;
    private bool drag;

    private bool temp;

    private Vector3 posOut = new Vector3(4.5f, -1.69f, 0);
    private Vector3 posIn = new Vector3(1.98f, -3.75f, 0);
    private Vector3 opnerOutpos = new Vector3(4.01f, 0f, 0f);

    public Vector3 tyerFit = new Vector3(-1.7f, -1.69f, 0f);

	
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

    }

	
    void Update()
    {
        // At posIn both wheels become hittable; otherwise a wheel already fitted (sortingOrder 3,
        // set in OnTriggerEnter2D) has its collider turned off.
        if (transform.position == posIn)
        {
            GameObject.Find("tyreForChange1").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("tyreForChange2").GetComponent<Collider2D>().enabled = true;
        }
        else if (GameObject.Find("tyreForChange1").GetComponent<Renderer>().sortingOrder == 3)
        {
            GameObject.Find("tyreForChange1").GetComponent<Collider2D>().enabled = false;
        }
        else if (GameObject.Find("tyreForChange2").GetComponent<Renderer>().sortingOrder == 3)
        {
            GameObject.Find("tyreForChange2").GetComponent<Collider2D>().enabled = false;
        }

        // After two fits, control passes to TyreFinalOut on the same object.
        if (count >= 2)
        {
            GetComponent<TyreFinalOut>().enabled = true;
            GetComponent<TyereIn>().enabled = false;
        }

        // It only moves by itself while not dragged, with both old tyres exactly at posOut and the
        // opener at x 4.01 or beyond.
        if (!drag && tyre1.transform.position == posOut && tyre2.transform.position == posOut)
        {
            if (opener.transform.position.x >= opnerOutpos.x)
            {
                transform.position = Vector3.MoveTowards(transform.position, posIn, Time.deltaTime * 15);
                GetComponent<Collider2D>().enabled = true;
            }
        }
        if (drag)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            transform.position = new Vector2(mousePos.x, mousePos.y);

        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The hit wheel takes this object's sprite, plays its own sound and is drawn in front at
        // order 3, which Update reads.
        if (other.tag == "Tyer1" && other.tag != "Nut")
        {
            count++;
            Debug.Log(count);
            other.GetComponent<Collider2D>().enabled = false;
            other.GetComponent<Renderer>().sortingOrder = 3;
            other.GetComponent<Renderer>().sortingLayerName = "ForeGround";
            other.GetComponent<AudioSource>().Play();
            other.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            // A copy is spawned before this object is destroyed; the static count carries over to
            // it.
            Instantiate(gameObject);
            Destroy(gameObject);
        }
    }
}
