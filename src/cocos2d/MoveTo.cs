using UnityEngine;
namespace cocos2d {
	/// <summary>
	/// Move to.
	/// </summary>
	public class MoveTo : Action 
	{
		
		/// <summary>
		/// Moves toward a target over the duration, in world space, or in local space when
		/// flaglocal is set.
		/// </summary>
		private float _start_time;
		private Vector3 _start, _end;
		private Transform _transform;

		
		bool   flaglocal;
		
		/// <summary>
		/// The duration.
		/// </summary>
		float _duration = 1;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.MoveTo"/> class.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="duration">Duration.</param>
		/// <param name="flagloc">If set to <c>true</c> uses localposition.</param>
		public MoveTo(Vector3 position, float duration = 1.0f,bool flagloc=false){

			_end = position;
			_duration = duration;
			flaglocal=flagloc;
		}
		
		
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			_transform = parent.transform;
			_start_time = Time.time;
			
			
			// The start position must be read in the same space that Update writes.
			if(flaglocal){
				
				_start = _transform.localPosition;
			}else
			{
				_start = _transform.position;
			}
			initialized	= true;
			
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			
			if(!completed)
			{
				
				if(flaglocal){
					
					// t passes 1 after the duration. Vector3.Lerp clamps it, so the position
					// equals _end exactly, and the check below ends the action.
					_transform.localPosition = Vector3.Lerp(_start,_end,(Time.time - _start_time) / _duration);
					
					
					if(_transform.localPosition == _end)
					{
						EndAction();
					}
				}else{
					
					_transform.position = Vector3.Lerp(_start,_end,(Time.time - _start_time) / _duration);
					
					
					
					
					
					if(_transform.position == _end)
					{
						EndAction();
					}
					
				}
				
				
			}
		}

	}
}
