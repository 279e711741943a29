/*
 * Runs child actions one at a time in list order, and the sequence ends one Update after the last
 * child completes. Finished children move from actions to actionsToRepeat, so RestartAction can
 * put them back in the same order and restart each one. RepeateForever uses this to replay the
 * sequence.
 */
using UnityEngine;
using System.Collections.Generic;
namespace cocos2d {
	/// <summary>
	/// Sequence.
	/// </summary>
	public class Sequence : Action
	{

		List<Action> actions = new List<Action>();
		List<Action> actionsToRepeat = new List<Action>();

		/// <summary>
		/// Initializes a new instance of the <see cref="cocos2d.Sequence"/> class.
		/// </summary>
		/// <param name='action_list'>
		/// Action_list.
		/// </param>
		public Sequence(params Action[] action_list)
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
	
			initialized = true;
		}


		public override void RestartAction(){
			completed=false;
			for(int i = 0; i <actionsToRepeat.Count; i++)
			{
				Action action = actionsToRepeat[i];
				actions.Add(action);
			}
			actionsToRepeat.Clear();
			
			// Each child resets itself; a ScaleTo, for example, snaps back to the scale it
			// captured at its first Init.
			foreach(Action action in actions)
			{
				action.RestartAction();
			}
			Debug.Log("Sequence restarted");
		}
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			if(!completed)
			{
				if(actions.Count > 0)
				{
					Action action_current = actions[0];
					
					if(!action_current.IsInitialized())
					{
						// The parent is handed down at first Init, because the sequence's own
						// parent is set only after it is added to a manager or container.
						action_current.parent = parent;
						
						action_current.Init();
					}
					action_current.Update();
					
					// The next child first updates on the following frame, so there is always one
					// frame between steps.
					if(action_current.IsCompleted())
					{
						actionsToRepeat.Add(action_current);
						actions.Remove(action_current);
					}

				}
				else
				{
					// The end is reached one Update after the last child is removed, when the
					// empty list is seen.
					Debug.Log("Sequence completed");
					EndAction();
				}
			}
		}
	}
}
