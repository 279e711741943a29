/*
 * Glides to the world origin at 10 units per second. A click shows the towel, hides dialogue_bg
 * and destroys this object.
 */
using UnityEngine;

public class StoryRemover : MonoBehaviour {
    Vector3 pos = new Vector3(0, 0, 0);
    public GameObject towel;
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 10);
    }
    void OnMouseDown()
    {
        towel.SetActive(true);
        GameObject.Find("dialogue_bg").SetActive(false);
        Destroy(gameObject);
    }
}
