/*
 * Forces the main camera to a 2:3 aspect ratio and loads the Main scene right away.
 */
using UnityEngine;

public class SplashScenene : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Camera.main.aspect = 0.6666667f;
        Invoke("ChangeScene",0);
	}

	void ChangeScene()
	{
		Application.LoadLevel ("Main");
	}

}
