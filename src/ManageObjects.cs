using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hides every listed object in Awake and reactivates it in OnDestroy, so the list stays hidden for
/// as long as this object exists.
/// </summary>
public class ManageObjects : MonoBehaviour
{
    public List<GameObject> gameobjecttohideArr;

    void Awake()
    {
        ShowObjects(false);
    }
    void OnDestroy()
    {
        ShowObjects(true);
    }

    void ShowObjects(bool visible)
    {
        for (int i = 0; i < gameobjecttohideArr.Count; i++)
        {
            GameObject listedObject = gameobjecttohideArr[i];
            // A scene change may destroy a listed object before this one.
            if (listedObject != null)
                listedObject.SetActive(visible);
        }
    }
}
