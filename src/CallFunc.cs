using UnityEngine;
using System;
using cocos2d;


/// <summary>
/// CallFunc: Action that sends a message with the given method name to the parent object.
/// </summary>

public class CallFunc: cocos2d.Action
{
	
	Transform _transform;
	string msg;
	
	/// <summary>
	/// The message is sent by name to the parent's GameObject. That object must have a matching
	/// method.
	/// </summary>
	public CallFunc(string message)
	{
		msg=message;
	}
	
	
	public override void Init ()
    {
        initialized = true;
		_transform = parent.transform;
	}
	

	public override void Update ()
	{
		// It completes on its first update, right after sending the message once.
		if(!completed){
			
			completed = true;
			_transform.gameObject.SendMessage(msg);
		}
		else
		{
			EndAction();
			Debug.Log("Funcc compled........");
			
		}
		
		
	}
	

}
