using UnityEngine;

/// <summary>
/// Brings the plaster sprite forward when the plaster touches it.
/// </summary>
public class PlasterActiveScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Plast")
        {
            // Sorting order 4 places the plaster above lower layers in the scene.
            GameObject.Find("level 4_bone plaster").GetComponent<Renderer>().sortingOrder = 4;
        }

    }
}
