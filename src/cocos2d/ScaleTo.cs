using UnityEngine;


namespace cocos2d {
	/// <summary>
	/// Scale to.
	/// </summary>
	public class ScaleTo : Action 
	{
		
		/// <summary>
		/// Scales localScale toward a target over the duration.
		/// </summary>
		private float _start_time;
		private Vector3 _start, _end;
		private Transform _transform;
		/// <summary>
		/// The duration.
		/// </summary>
		float _duration = 1;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.ScaleTo"/> class.
		/// </summary>
		/// <param name="size">Size.</param>
		/// <param name="duration">Duration.</param>
		public ScaleTo(Vector3 size,float duration=1.0f){

			_end = size;
			_duration = duration;
		}
		
		public override void RestartAction()
		{
			_start_time = Time.time;
			// The scale is snapped back to the start captured at the first Init, so each repeat
			// replays the same tween.
			_transform.localScale  = _start;
			completed = false;

		}
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			_transform = parent.transform;
			_start_time = Time.time;
			_start = _transform.localScale;

			initialized	= true;
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				// A duration of 0 gives division by zero. A positive elapsed time then clamps to
				// 1, which ends the action at once.
				_transform.localScale = Vector3.Lerp(_start,_end,((Time.time - _start_time) / _duration));
				
				if(_transform.localScale == _end)
				{
					EndAction();
				}
			}
		}
	}
}
