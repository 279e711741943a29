using UnityEngine;

namespace cocos2d {
	/*
		Delay action
	*/
	public class Delay : Action
	{
		/// <summary>
		/// Waits the given number of seconds, counted from Init in scaled game time.
		/// </summary>
		private float _duration;
		private float _start_time;
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.Delay"/> action.
		/// </summary>
		/// <param name='duration'>
		/// Duration.
		/// </param>
		public Delay(float duration = 1)
		{
			_duration = duration;
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			// The clock starts when this action reaches the front of its runner, not when it is
			// constructed.
			_start_time = Time.time;	
			initialized = true;
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
	
			
			if(!completed)
			{
				// Because of >=, a duration of 0 or less ends on the first update.
				if(Time.time - _start_time >= _duration)
				{
					EndAction();
				}
			}
		}
	}
}
