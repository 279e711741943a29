using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class MapLevelRaysUnlock : MonoBehaviour {
    //external refs
    public GameObject levelraysbg;
    public GameObject text;
    public List<Sprite> textList;

    /// <summary>
    /// This must be set to 1 or higher before Start runs, because 0 gives index -1.
    /// </summary>
    public static int levelnumber =0;
	// Use this for initialization
	void Start () {
        text.GetComponent<Image>().sprite = textList[levelnumber-1];
        // The rays background is removed after 3 seconds.
        Destroy(levelraysbg, 3);
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.back * Time.deltaTime * 100);

    }
}
