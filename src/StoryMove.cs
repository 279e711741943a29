/*
 * Slides toward the world origin at 10 units per second. A click shows smoke and every bee,
 * enables the AudioSource on level 2_BG, hides dialogue_bg and destroys this object. Find throws
 * if those objects are inactive.
 */
using System.Collections.Generic;
using UnityEngine;
public class StoryMove : MonoBehaviour
{
    public GameObject smoke;
    public List<GameObject> bees;

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 0), Time.deltaTime * 10);
    }
    void OnMouseDown()
    {
        smoke.SetActive(true);
        GameObject.Find("level 2_BG").GetComponent<AudioSource>().enabled=true;
        foreach (GameObject bee in bees)
        {
            bee.SetActive(true);
        }
        GameObject.Find("dialogue_bg").SetActive(false);
        Destroy(gameObject);
    }
}
