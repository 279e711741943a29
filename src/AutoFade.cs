using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen to a colour, loads the level behind it and fades back in. It lives across the
/// load and goes away when the fade-in ends; a call while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour {

	static AutoFade instance;
	Texture2D texture;
	Color color;
	float alpha;

	public static void LoadLevel (string levelName, float fadeOutTime, float fadeInTime, Color color) {
		if (instance != null) {
			return;
		}
		instance = new GameObject ("AutoFade").AddComponent<AutoFade> ();
		DontDestroyOnLoad (instance.gameObject);
		instance.color = color;
		instance.texture = new Texture2D (1, 1, TextureFormat.RGB24, false);
		instance.StartCoroutine (instance.Fade (levelName, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade (string levelName, float fadeOutTime, float fadeInTime) {
		for (float t = 0; t < fadeOutTime; t += Time.deltaTime) {
			alpha = t / fadeOutTime;
			yield return null;
		}
		alpha = 1;
		Application.LoadLevel (levelName);
		yield return null;
		for (float t = 0; t < fadeInTime; t += Time.deltaTime) {
			alpha = 1 - t / fadeInTime;
			yield return null;
		}
		Destroy (gameObject);
	}

	void OnGUI () {
		GUI.color = new Color (color.r, color.g, color.b, alpha);
		GUI.depth = -1000;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), texture);
	}
}
