/*
 * Extension methods that add an SA_ValuesTween component to a GameObject to animate its position
 * or local scale from the current value to a target over a time, with an optional completion
 * callback.
 */
using System;
using UnityEngine;
public static class SA_TweenExtensions
{
    public static void MoveTo(this GameObject go, Vector3 position, float time, SA_EaseType easeType = SA_EaseType.linear, Action OnCompleteAction = null)
    {
        SA_ValuesTween tween = go.AddComponent<SA_ValuesTween>();
        tween.DestoryGameObjectOnComplete = false;
        tween.VectorTo(go.transform.position, position, time, easeType);
        // The callback is attached after the tween starts, and the null default adds nothing to
        // the event.
        tween.OnComplete += OnCompleteAction;
     }

    public static void ScaleTo(this GameObject go, Vector3 scale, float time, SA_EaseType easeType = SA_EaseType.linear, Action OnCompleteAction = null)
    {

        SA_ValuesTween tween = go.AddComponent<SA_ValuesTween>();
        tween.DestoryGameObjectOnComplete = false;
        tween.ScaleTo(go.transform.localScale, scale, time, easeType);
        tween.OnComplete += OnCompleteAction;
    }
}
