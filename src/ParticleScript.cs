/*
 * Puts this particle renderer on the ForeGround layer at order 6 and, when flagdestory is set,
 * destroys the object after a delay.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour
{

    public bool flagdestory = true;
    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().sortingOrder = 6;
        GetComponent<Renderer>().sortingLayerName = "ForeGround";
        if (flagdestory)
        {
            // The delay is 1 second in the "Fruits" scene and 3 seconds elsewhere.
            if (Application.loadedLevelName.Equals("Fruits"))
            {
                Destroy(gameObject, 1f);
            }
            else
            {
                Destroy(gameObject, 3f);
            }
        }
    }
}
