using UnityEngine;
namespace cocos2d {
	/// <summary>
	/// Action:- Base class for all actions
	///
	/// Variables:-  
	///
	/// parent:Holds the object that owns this action.
	/// initialized:Set by each Action Type in its own Init.
	/// completed: Set when the action has finished.
	///
	/// Functions
	///
	/// IsInitialized(): returns whether the action was initialized before its update.
	/// IsCompleted(): returns whether the action was completed.
	/// Init(): function that handles the initialization of variables.
	/// Update(): function to update the action.
	/// EndAction(): marks the action as completed.
	/// RestartAction(): lets an action be run again.
	/// </summary>
	public class Action{
		

		
		
		/// <summary>
		/// The parent object.
		/// </summary>
		public MonoBehaviour parent;
		
		/// <summary>
		/// The completed.
		/// </summary>
		protected bool completed;
		/// <summary>
		/// The initilized.
		/// </summary>
		protected bool initialized;
		
		/// <summary>
		/// Determines whether this instance is completed.
		/// </summary>
		/// <returns><c>true</c> if this instance is completed; otherwise, <c>false</c>.</returns>
		public bool IsCompleted(){
			// Actions are removed from their runner once this returns true.
			return completed;
		}
		
		/// <summary>
		/// Determines whether this instance is initilzed.
		/// </summary>
		/// <returns><c>true</c> if this instance is initilzed; otherwise, <c>false</c>.</returns>
		public bool IsInitialized(){
			return initialized;
		}
		
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		/// 
		public virtual void Init(){
			
			
			
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public virtual void Update(){
			
			
			
		}
		
		/// <summary>
		/// Ends the action.
		/// </summary>
		protected void EndAction(){
			// Subclasses end by calling this or by setting completed directly. Runners only check
			// IsCompleted.
			completed = true;
			Debug.Log ("Action completed");
			
		}
		
		/// <summary>
		/// The base version does nothing, so an action that doesn't override it stays completed
		/// when a RepeateForever restarts it.
		/// </summary>
		public virtual void RestartAction(){
			
		}
	}
	
	/// <summary>
	/// Blink: Blink a sprite for the given number of times for the given duration
	/// Public Children:-
	/// Blink(float, blinks)
	/// </summary>
	public class Blink:Action{
		
		/// <summary>
		/// Toggles the SpriteRenderer on and off, twice per blink, over the given duration.
		/// </summary>
		float _duration;
		float _time;
		float _fmod;
		int _timesblink;
		Transform _transform;

		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.Blink"/> class.
		/// </summary>
		/// <param name="duration">Time for which to blink</param>
		/// <param name="blinks">Number of blinks</param>
		public  Blink( float duration, int blinks){
			
			_duration = duration;
			_timesblink = blinks;
			// This is the toggle period. For example, 1 second with 2 blinks gives 0.25 seconds. A
			// blinks value of 0 divides by zero.
			_fmod = duration / (_timesblink * 2);	
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			initialized = true;
			_transform = parent.transform;
		
		}

		public override void RestartAction(){
			
			_time=0;
			completed = false;
			
		}
		
		/// <summary>
		/// Update blink action.
		/// </summary>
		public override void Update(){
			
			if(!completed)
			{
				if(_time<_duration)
				{
					_time += Time.deltaTime;
					// The remainder wraps back near zero once per period. A value below this
					// frame's delta means a period boundary was just crossed.
					float modTime = _time % _fmod;
					
					if(modTime<Time.deltaTime)
					{
						// The renderer is left in whatever state the last toggle gave it.
						// Visibility is never restored at the end.
						_transform.gameObject.GetComponent<SpriteRenderer>().enabled = !_transform.gameObject.GetComponent<SpriteRenderer>().enabled;
					}				
					
				}
				else
				{
					
					EndAction();
					Debug.Log("blink action Completed here...........");

				}
			}
			
		}
		
	
	
	

	}
}
