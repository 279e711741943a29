using UnityEngine;
using UnityEngine.SceneManagement;

public class Level3toMap : MonoBehaviour {

	public void Home ()
	{
		//disactive the btn inorder to prevent multiple touch
		GetComponent<UnityEngine.UI.Button>().enabled=false;
		// Forces a collection before the fade so the next scene starts with less garbage.
		System.GC.Collect();
		AutoFade.LoadLevel ("Map",0.7f,0.5f,Color.black);
	}
}
