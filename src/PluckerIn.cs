/*
 * Waits until Smoke.count1 reaches 4, then resets it, silences the "level 2_BG" audio, activates
 * the plucker and destroys itself, so this happens once. Start resets the count to 0.
 */
using UnityEngine;

public class PluckerIn : MonoBehaviour
{
    public GameObject plucker;

    public GameObject FaceExpressionObject;

    // Use this for initialization
    void Start()
    {
        Smoke.count1 = 0;
    }
    void Update()
    {
        
        if (Smoke.count1 >= 4)
        {
            Smoke.count1 = 0;
            GameObject.Find("level 2_BG").GetComponent<AudioSource>().enabled = false;
            plucker.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
