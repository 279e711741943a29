/*
 * Gives static access to a component of type T. Instance first uses the cached one, then finds one
 * in the scene, and otherwise creates a GameObject named after the type. State is static per
 * closed T. Once OnDestroy or OnApplicationQuit runs on any T, Instance returns null from then on.
 */
using UnityEngine;

namespace JALMENIA.Pattern {
	
	/// <summary>
	/// Be aware this isn't ACTUALLY a singleton pattern 
	/// This is a just a simple static wrapper
	/// </summary>
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		private static T _instance;
		private static bool applicationIsQuitting = false;

		[System.Obsolete("instance is deprectaed, plase use Instance instaed")]
		public static T instance {
			get{
				return Instance;
			}
		}

		public static T Instance {
			get {

				// The quitting flag is never reset, so after one destroy no new instance is found
				// or created.
				if(applicationIsQuitting) return null;

				if (_instance == null) {
					_instance = (T) FindObjectOfType(typeof(T));
					
					if (_instance == null) {
						_instance = new GameObject().AddComponent<T>();
						_instance.gameObject.name = _instance.GetType().Name;
					}
				} 
				return _instance;
			}
		}

		public static bool HasInstance {
			get {
				return !IsDestroyed;
			}
		}

		public static bool IsDestroyed {
			get {
				// Unity's null comparison also treats a destroyed component as null here.
				if(_instance == null) {
					return true;
				}
				
				return false;
			}
		}



		protected virtual void OnDestroy() {
			_instance = null;
			applicationIsQuitting = true;

		}


		protected virtual void OnApplicationQuit() {
			_instance = null;
			applicationIsQuitting = true;
		}

		
	
	}
}
