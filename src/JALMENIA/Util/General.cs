/*
 * Static helpers: a delayed callback through a self-destroying Invoker, and case-insensitive enum
 * parsing.
 */
using JALMENIA.Models;
using System;
using UnityEngine;

namespace JALMENIA.Util{
	public static class General {
		public static void Invoke(float time, Action callback){
			Invoker invoker = Invoker.Create ();
			invoker.StartInvoke (callback, time);
		}
		
		
		public static T ParseEnum<T>(string value)
		{
			try{
				return (T) Enum.Parse(typeof(T), value, true);
			}
			
			catch (Exception ex){
				// Null input, unknown names and any other failure log a warning and return
				// default(T), the enum's zero value.
				Debug.LogWarning("Enum Parsing failed: " + ex.Message);
				
				return default(T);
			}
		}

	}
}
