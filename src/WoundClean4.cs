/*
 * A wound overlay that loses 0.07 alpha per Cotton hit and adds 0.0225 to hFront. It shows the
 * particle object once its alpha reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WoundClean4 : MonoBehaviour
{
    public GameObject part;

    public Image hFront;


    void Update()
    {

        if (GetComponent<Renderer>().material.color.a <= 0)
        {
            if (part != null)
            {
                part.SetActive(true);
            }
        }

    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Cotton")
        {
            if (GetComponent<Renderer>().material.color.a > 0)
            {
                float alpha = GetComponent<Renderer>().material.color.a;
                alpha -= 0.07f;
                // The tint is forced to white. Starting from alpha 1, fifteen wipes reach -0.05
                // and add 0.3375 to the bar.
                GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
                hFront.fillAmount = hFront.fillAmount + 0.0225f;
            }
        }
    }
}
