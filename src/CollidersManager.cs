/*
 * Forces a 2:3 camera aspect at start and shows the ad banner background unless the saved
 * removeads flag is 1. The other two methods switch every listed tool collider on or off together.
 */
using System.Collections.Generic;
using UnityEngine;
public class CollidersManager : MonoBehaviour
{
    public List<BoxCollider2D> toolscollidersArr;
    public List<Rigidbody2D> particlesRigidbodiesArr;


    void Start()
    {
        Camera.main.aspect = 2f / 3f;

        // Any value other than 1, including the default 0 when the key is unset, shows the banner.
        if (PlayerPrefs.GetInt("removeads") == 1)
        {
            GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            GameObject.Find("admob-banner_bg").GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void EnableColliders()
    {
        print("EnableColliders");
        for (int i = 0; i < toolscollidersArr.Count; i++)
        {
            BoxCollider2D c = toolscollidersArr[i];
            // Unity's bool check skips empty slots and destroyed colliders.
            if (c)
            {
                c.enabled = true;
            }
        }
    }


    void DisableColliders()
    {
        print("DisableColliders");
        for (int i = 0; i < toolscollidersArr.Count; i++)
        {
            BoxCollider2D c = toolscollidersArr[i];
            if (c)
            {
                c.enabled = false;
            }
        }
    }

}
