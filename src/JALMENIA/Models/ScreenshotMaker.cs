/*
 * Captures the full screen into a Texture2D on a temporary GameObject that survives scene loads,
 * passes it to OnScreenshotReady, then destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;


namespace JALMENIA.Models{

	public class ScreenshotMaker : MonoBehaviour {
		
		public Action<Texture2D> OnScreenshotReady = delegate{};
		
		public static ScreenshotMaker Create() {
			return new GameObject("ScreenshotMaker").AddComponent<ScreenshotMaker>();
		}

		void Awake(){
			DontDestroyOnLoad (gameObject);
		}
		
		public void GetScreenshot() {
			StartCoroutine(SaveScreenshot());
		}
		
		IEnumerator SaveScreenshot() {
			// Reading pixels needs the frame to finish rendering, so the capture waits for end of
			// frame.
			yield return new WaitForEndOfFrame();
			
			
			int width = Screen.width; 
			int height = Screen.height;
			
			// RGB24 without mipmaps, so no alpha channel is kept.
			Texture2D tex =  new Texture2D(width, height, TextureFormat.RGB24, false);
			tex.ReadPixels (new Rect(0f, 0f, width, height), 0, 0);
			tex.Apply ();
			
			
			if(OnScreenshotReady != null){
				OnScreenshotReady(tex);
			}

			Destroy(this.gameObject);
		}
	}
}
