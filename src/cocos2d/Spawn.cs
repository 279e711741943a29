using UnityEngine;
using System.Collections.Generic;
namespace cocos2d {
	/// <summary>
	/// Spawn.
	/// </summary>
	public class Spawn : Action
	{
		
		/// <summary>
		/// Runs all its children every update and ends once every child has completed.
		/// </summary>
		List<Action> actions = new List<Action>();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.Spawn"/> class.
		/// </summary>
		/// <param name='action_list'>
		/// Action_list.
		/// </param>
		public Spawn(params Action[] action_list)
		{
			for(int i = 0; i < action_list.Length; i++)
			{
				actions.Add(action_list[i]);
			}
		}
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init ()
		{
			
			initialized	= true;
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				// Removal is collected first because the list being enumerated can't be modified.
				List<Action> actionsToRemove = new List<Action>();
				
				foreach(Action action in actions)
				{
					if(!action.IsInitialized())
					{
						// The parent is set before Init, because children read parent.transform
						// there.
						action.parent = parent;
						
						action.Init();
					}
					action.Update();
					if(action.IsCompleted())
					{
						actionsToRemove.Add(action);
						
					}
				}
				
				foreach(Action action in actionsToRemove)
				{
					
					actions.Remove(action);
				}
				
				
				// This completes when the last child finishes. An empty Spawn completes on its
				// first update.
				if(actions.Count == 0)
				{
					Debug.Log("Parallel completed");
					EndAction();
				}
			}
		}
	}
}
