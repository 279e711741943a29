using UnityEngine;
using System;
using JALMENIA.Models;




namespace JALMENIA.Util{
	/// <summary>
	/// Used for async loading of both local and remote objects
	/// </summary>
	public  static class Loader {

		/// <summary>
		/// Loads remote texture by url
		/// </summary>
		public static void LoadWebTexture(string url, Action<Texture2D> callback){
			
			// On a download error the callback receives null rather than an exception.
			WWWTextureLoader ImageLoader =  WWWTextureLoader.Create();
			// Subscribe before starting the load so the callback is attached when the result
			// arrives.
			ImageLoader.OnLoad += callback;
			ImageLoader.LoadTexture(url);
		}

		/// <summary>
		/// Loads the prefab async.
		/// </summary>
		public static void LoadPrefab(string localPath, Action<GameObject> callback){
			
			PrefabAsyncLoader PALoader =  PrefabAsyncLoader.Create();
			PALoader.ObjectLoadedAction += callback;
			PALoader.LoadAsync(localPath);
		}
		
		
	}
}
