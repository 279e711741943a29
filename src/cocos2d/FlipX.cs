using UnityEngine;
namespace cocos2d{
	/// <summary>
	/// Flip X.
	/// </summary>
	public class FlipX : Action 
	{
		/// <summary>
		/// Sets localScale to (-1,1) or (1,1). Any previous scale magnitude is discarded.
		/// </summary>
		Transform _transform;
		bool flagflipX;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.FlipX"/> class.
		/// </summary>
		/// <param name="flipx">If set to <c>true</c> FlipX will be true.</param>
		public FlipX(bool flipx)
		{
			flagflipX=flipx;
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			initialized = true;
			_transform = parent.transform;
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				if(flagflipX){
					
					// Assigning a Vector2 leaves z at 0.
					_transform.localScale=new Vector2(-1,1);
					
				}else
					
				{
					
					_transform.localScale=new Vector2(1,1);
				}
				
				// The flip is applied in one frame, and EndAction runs on the next update.
				completed = true;
			}
			
			else
				
			{
				
				EndAction();
			}
			
			
			
		}
		
		
		
		
		
		
	}
}
