/*
 * Lazily creates one T per closed type on first Instance access; T must derive from this class and
 * have a parameterless constructor.
 */
using UnityEngine;

namespace JALMENIA.Pattern {
	public abstract class NonMonoSingleton<T> where T : NonMonoSingleton<T>, new() {
		static T _Instance;
		public static T Instance {
			get {
				if(_Instance == null) {
					_Instance = new T();
				}
				
				return _Instance;
			}
		}
	}
}
