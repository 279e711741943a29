using UnityEngine;

public class NewNutScript : MonoBehaviour {
	
	public GameObject nut;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// The nut is shown once this renderer's order reaches 3; the nut's order and layer are set
	// every frame regardless.
	if(GetComponent<Renderer>().sortingOrder == 3)
	{
	    nut.SetActive(true);
	}
	   nut.GetComponent<Renderer>().sortingOrder = 3;
	   nut.GetComponent<Renderer>().sortingLayerName = "ForeGround";
	
	}
}
