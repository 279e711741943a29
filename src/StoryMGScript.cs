using UnityEngine;

/// <summary>
/// Like StoryL4, but it rests at Y -0.1 and reveals twl.
/// </summary>
public class StoryMGScript : MonoBehaviour {
	public GameObject twl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, -0.1f, 0), Time.deltaTime * 10);
	}
    void OnMouseDown()
    {
        // Needs an active "dialogue_bg"; this card is destroyed after the tap.
        GameObject.Find("dialogue_bg").SetActive(false);
        twl.SetActive(true);
        Destroy(gameObject);
    }
}
