using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Keeps one persistent instance across scene loads. The first one to run Start survives, sets 60
/// fps and initializes DOTween once. Any later copy, such as one from a reloaded scene, destroys
/// itself.
/// </summary>
public class ManageSound : MonoBehaviour
{

    private static ManageSound instance = null;
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(transform.gameObject);
            instance = this;
            Application.targetFrameRate = 60;
            #region dotween
            // The arguments turn off tween recycling, turn on safe mode and log only errors.
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        	#endregion
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            System.GC.Collect();
        }
    }


}
