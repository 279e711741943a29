using UnityEngine;

public class NewNutScript1 : MonoBehaviour {
	
	public GameObject nut1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Only when this renderer has order 3 and is not on the "Default" layer is nut1 shown and
	// moved to the foreground.
	if(GetComponent<Renderer>().sortingOrder == 3 && GetComponent<Renderer>().sortingLayerName != "Default")
	{
		nut1.SetActive(true);
		nut1.GetComponent<Renderer>().sortingOrder = 3;
	   nut1.GetComponent<Renderer>().sortingLayerName = "ForeGround";
	}
	
	
	}
}
