/*
 * Runs a callback once after a delay on a throwaway GameObject and then destroys that object;
 * Create makes it and StartInvoke sets the callback and timer.
 */
using System;
using UnityEngine;

namespace JALMENIA.Models{

	public class Invoker : MonoBehaviour {
		private Action _callback;

		public static Invoker Create() {
			return new GameObject("Invoker").AddComponent<Invoker>();
		}

		public void StartInvoke(Action callback, float time){
			_callback = callback;
			// Unity's string-based Invoke requires TimeOut to keep this exact name.
			Invoke ("TimeOut", time);
		}

		private void TimeOut() {
			if (_callback != null) {
				_callback ();
			}
			Destroy(gameObject);
		}
	}
}
