using UnityEngine;

public class ForAdds : MonoBehaviour {

	public static int addMin;
	void Start () {

		addMin=1;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
