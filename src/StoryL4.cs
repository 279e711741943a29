using UnityEngine;

/// <summary>
/// Dialogue card that slides to the origin; tapping it hides "dialogue_bg" and reveals the towel.
/// </summary>
public class StoryL4 : MonoBehaviour {
    public GameObject towel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 0), Time.deltaTime * 10);
	}
    void OnMouseDown()
    {
        // Needs an active object named "dialogue_bg", or Find returns null.
        GameObject.Find("dialogue_bg").SetActive(false);
        towel.SetActive(true);
        Destroy(gameObject);
    }
}
