using System;
using System.Collections;
using UnityEngine;

namespace JALMENIA.Models {

	/// <summary>
	/// Loads a prefab from Resources without blocking, then hands a copy of it to the listeners
	/// (null when there is none at that path) and goes away.
	/// </summary>
	public class PrefabAsyncLoader : MonoBehaviour {

		public event Action<GameObject> ObjectLoadedAction = delegate{};

		public static PrefabAsyncLoader Create() {
			return new GameObject("PrefabAsyncLoader").AddComponent<PrefabAsyncLoader>();
		}

		public void LoadAsync(string name) {
			StartCoroutine(Load(name));
		}

		private IEnumerator Load(string name) {
			ResourceRequest request = Resources.LoadAsync(name);
			yield return request;
			GameObject prefab = request.asset as GameObject;
			ObjectLoadedAction(prefab == null ? null : Instantiate(prefab));
			Destroy(gameObject);
		}
	}
}
