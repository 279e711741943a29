using UnityEngine;
namespace cocos2d {
	/// <summary>
	/// Fade to.
	/// </summary>
	public class FadeTo : Action 
	{
		
		float _start_time;
		float _duration = 1;
		
		float _start, _end;
		Color _color;
		
		/// <summary>
		/// Fades the alpha of the Renderer's material. Accessing .material gives this renderer its
		/// own material instance.
		/// </summary>
		Material _material;

		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.FadeTo"/> class.
		/// </summary>
		/// <param name="alpha">alpha.</param>
		/// <param name="duration">Duration.</param>
		public FadeTo(float alpha, float duration = 1f){
			_end = alpha;
			_duration = duration;
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			_material=parent.GetComponent<Renderer> ().material;
			_start_time = Time.time;
			_start = _material.color.a;
			_color = _material.color;
			initialized = true;
			
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				// t exceeds 1 after the duration. Lerp clamps it, so alpha lands on _end.
				_color.a = Mathf.Lerp(_start,_end,(Time.time - _start_time) / _duration);
				_material.color=_color;
				
				
				// Ends on time, as Delay does: the lerped alpha may differ from _end in its last bit.
				if(Time.time - _start_time >= _duration)
				{
					EndAction();
				}
			}
		}

	}
}
