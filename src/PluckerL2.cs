/*
 * Drives the draggable plucker for the insect step. Pressing enables its second collider, silences
 * its audio and shows the hint arrows. Releasing turns that collider off, hides the arrows and,
 * once the tray's TrayL2 count is at least 4, makes the face happy. While the count is at least 4
 * and the plucker is not held, Update turns off the four insect colliders and slides the plucker
 * off. The towel appears after 0.4 seconds, and the tray and plucker are destroyed after 1 second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PluckerL2 : MonoBehaviour
{
    Vector3 scenePos = new Vector3(-2.39f, 2.58f, 0);
    Vector3 finalPos = new Vector3(-10, 0, 0);
    bool drag = false;
    public GameObject towel;
    public List<GameObject> arrows;
    public float duration;
    Collider2D[] colls;
    Collider2D col;
    private Coroutine m_coroutine;
    public GameObject FaceExpressionObject;

    void OnMouseDown()
    {
        // playOnAwake is set before the source is disabled, so re-enabling the source later in
        // Update starts the clip again.
        GetComponent<AudioSource>().playOnAwake = true;
        GetComponent<AudioSource>().enabled = false;
        col.enabled = true;
        if (m_coroutine != null)
        {
            StopCoroutine(m_coroutine);
        }

        m_coroutine = StartCoroutine(ArrowSequence());
        drag = true;
    }

    void OnMouseUp()
    {
        col.enabled = false;
        foreach (var a in arrows)
        {
            a.SetActive(false);
        }

        drag = false;
        // drag was cleared on the line above, so only the tray count decides this.
        if (drag == false && GameObject.Find("tray 1").GetComponent<TrayL2>().count >= 4)
        {
            FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY, false);
        }
    }
    void Start()
    {
        colls = GetComponents<Collider2D>();
        // Needs at least two Collider2D components. The second one is toggled by press and
        // release, while GetComponent in Update reaches the first.
        col = colls[1];
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (drag == false && GameObject.Find("tray 1").GetComponent<TrayL2>().count >= 4)
        {
            GameObject.Find("insect_").GetComponent<Collider2D>().enabled = false;
            GameObject.Find("insect_1").GetComponent<Collider2D>().enabled = false;
            GameObject.Find("insect_2").GetComponent<Collider2D>().enabled = false;
            GameObject.Find("insect_3").GetComponent<Collider2D>().enabled = false;
            GetComponent<AudioSource>().enabled = true;
            GetComponent<Collider2D>().enabled = false;
            // finalPos is (-10,0,0), so the target sits 10 units to the right each frame and the
            // plucker moves right at 15 units per second.
            transform.position = Vector3.MoveTowards(transform.position, transform.position - finalPos, Time.deltaTime * 15);
            GetComponent<AudioSource>().enabled = true;
            StartCoroutine(Wait1());
            StartCoroutine(Wait());
        }
        else if (drag)
        {
            GetComponent<AudioSource>().enabled = false;
            Vector3 screenToCamSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(screenToCamSpace.x - 0.2f, screenToCamSpace.y + 0.5f);

        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, scenePos, Time.deltaTime * 15);
        }
    }
    IEnumerator Wait1()
    {
        yield return new WaitForSeconds(0.4f);
        towel.SetActive(true);
    }
    IEnumerator Wait()
    {

        yield return new WaitForSeconds(1);
        Destroy(GameObject.Find("tray 1"));
       
        Destroy(gameObject);
    }
    IEnumerator ArrowSequence()
    {
        foreach (var a in arrows)
        {

            a.SetActive(true);
        }
        yield return new WaitForSeconds(duration);
        foreach (var a in arrows)
        {

            a.SetActive(false);
        }
    }
}
