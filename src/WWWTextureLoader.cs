/*
 * Downloads an image from a URL on a temporary GameObject and passes the texture to OnLoad, or
 * null if the request reports an error, then disposes the request and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;


public class WWWTextureLoader : MonoBehaviour {
	
	private string _url;
	public event Action<Texture2D> OnLoad = delegate{};
	

	public static WWWTextureLoader Create() {
		return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
	}



	public void LoadTexture(string url) {
		_url = url;
		StartCoroutine(LoadCoroutin() );
	}

	private IEnumerator LoadCoroutin() {
		WWW www = new WWW(_url);
		// Yielding the WWW suspends the coroutine until the download finishes.
		yield return www;
		if(www.error == null) {
			OnLoad(www.texture);
		} else {
			OnLoad(null);
		}
		www.Dispose();
		Destroy(gameObject);
	}
}
