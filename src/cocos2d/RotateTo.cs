using UnityEngine;
namespace cocos2d {
	/// <summary>
	/// Rotate to.
	/// </summary>
	public class RotateTo : Action 
	{
		
		/// <summary>
		/// Rotates toward the target orientation using Quaternion.Lerp over the duration.
		/// </summary>
		private float _start_time;
		private Quaternion _start,_end;
		private Transform _transform;

		
		/// <summary>
		/// The duration.
		/// </summary>
		float _duration = 1;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.RotateTo"/> class.
		/// </summary>
		/// <param name="rotation">Rotation in euler angles.</param>
		/// <param name="duration">Duration.</param>
		public RotateTo(Vector3 rotation,float duration=1.0f)
		{
			// The Euler target is converted once, at construction.
			_end = Quaternion.Euler (rotation.x,rotation.y,rotation.z);
			_duration = duration;
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			_transform = parent.transform;
			_start_time = Time.time;
			_start = _transform.rotation;
			initialized = true;
		}
		
		
		public override void RestartAction()
		{
			// Only the clock is reset. _start keeps its value from the first Init, so each run
			// starts from that orientation.
			_start_time = Time.time;
			completed = false;
		}
		
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				// t is clamped to 1 after the duration, which makes the rotation match _end
				// exactly.
				_transform.rotation = Quaternion.Lerp(_start,_end,(Time.time - _start_time) / _duration);
				if(_transform.rotation == _end)
				{
					EndAction();
				}
			}
		}
	}
}
