using UnityEngine;
/// <summary>
/// Dialogue card: slides to the origin and, when tapped, closes the dialogue and enables the tool.
/// </summary>
public class Story5Move : MonoBehaviour
{
    public GameObject tool;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 0), Time.deltaTime * 10);
    }
    void OnMouseDown()
    {
        // The dialogue must be active when found, since Find skips inactive objects.
        GameObject.Find("dialogue_bg").SetActive(false);
        tool.SetActive(true);
        Destroy(gameObject);
    }
}
