using UnityEngine;
namespace cocos2d{
	/// <summary>
	/// Flip Y.
	/// </summary>
	public class FlipY : Action 
	{
		

		
		bool flagflipY;
		/// <summary>
		/// Sets localScale to (1,-1) or (1,1). The scale magnitude is replaced, and z becomes 0.
		/// </summary>
		Transform _transform;
		
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.FlipY"/> class.
		/// </summary>
		/// <param name="flipY">If set to <c>true</c> flip y.</param>
		public FlipY(bool flipY)
		{
			flagflipY=flipY;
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
				
				
				if(flagflipY){
					
					_transform.localScale=new Vector2(1,-1);
				}
				else
					
				{
					
					_transform.localScale=new Vector2(1,1);
				}
				
				// Unlike FlipX, this finishes in the same update.
				EndAction();
				Debug.Log("Flip Y completed............");
				
			}
		}
		
		
		
		
		
		
	}
}
