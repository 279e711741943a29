using UnityEngine;
using System.Collections.Generic;
using cocos2d;

/// <summary>
/// Runs queued actions one after another. Only the head of the list advances each frame.
/// </summary>
public class ActionManager : MonoBehaviour 
{
	private List<Action> actions = new List<Action>();
	
	
	
	
	// Update is called once per frame
	void Update () 
	{
		UpdateActions();
	}
	
	protected void UpdateActions()
	{
		if(actions.Count > 0)
		{
			Action action_current = actions[0];
			
			if(!action_current.IsInitialized())
			{
				// Init is deferred until the action reaches the head, so start values are read
				// when it actually begins.
				action_current.Init();
			}
			
			action_current.Update();

			if(action_current.IsCompleted())
			{
				// The action is removed in the same frame it completes. The next one starts on the
				// following frame.
				actions.Remove(action_current);
			}
		}
	}
	
	/*
		returns the amount of actions currently in the manager
	*/
	public int GetActionAmount()
	{
		return actions.Count;
	}
	
	/*
		Adds an action to the manager
	*/
	public void AddAction(Action action)
	{
		actions.Add(action);
		// The parent is set after adding, and Init reads it later, so the action must not run
		// before this point.
		action.parent = this;
	}
	
	/*
		Clears all the actions
	*/
	public void ClearAllActions()
	{
		actions.Clear();
	}
}
