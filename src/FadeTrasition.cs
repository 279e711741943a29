/*
 * Survives scene loads and, when LoadLevel is called, spawns a fade object under itself, starts
 * its fade, and loads the named scene one second later.
 */
using UnityEngine;

public class FadeTrasition : MonoBehaviour {

	public GameObject fadescreen;
	string levelname = string.Empty;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void LoadLevel(string alevelname)
	{
		GameObject fadeCopy=Instantiate(fadescreen);
		fadeCopy.transform.parent=transform;
		Destroy (fadeCopy,2f);

		fadeCopy.GetComponent<SceneFadeinFadeout>().BeginFade(1);
		levelname=alevelname;
		// The one-second delay lets the fade play before the scene switches, and the fade copy is
		// destroyed after two seconds.
		Invoke ("changeScene",1f);
	}

	private void changeScene()
	{
		Application.LoadLevel(levelname);
	}
}
