using UnityEngine;
namespace cocos2d{
	/// <summary>
	/// Repeate forever.
	/// </summary>
	public class RepeateForever : Action {
		

		
		/// <summary>
		/// Reruns one action endlessly. It never completes, so a runner holding it blocks
		/// everything queued behind it.
		/// </summary>
		Action _actionToRepeat;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.RepeateForever"/> class.
		/// </summary>
		/// <param name="action">Action.</param>
		public RepeateForever(Action action)
		{
			
			_actionToRepeat = action;
		}


		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				if(!_actionToRepeat.IsInitialized())
				{
					// The child is initialized lazily, and only once. Restarts reuse the original
					// start values.
					_actionToRepeat.Init();
				}
				
				_actionToRepeat.Update();
				
				if(_actionToRepeat.IsCompleted())
				{
					
					Debug.Log ("action in repeateforever completed................");
					// Restarting relies on the child overriding RestartAction. Without an
					// override, it stays completed.
					_actionToRepeat.RestartAction();
				}
			}
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			initialized = true;
			// The parent is passed down here, so the child must not be initialized before this
			// runs.
			_actionToRepeat.parent = parent;
		}
	}
}
