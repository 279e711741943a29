/*
 * Scales the object up to full size shortly after start and passes clicks on to its parent.
 */
using UnityEngine;

using DG.Tweening;

public class Popupanimation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so the delay is always 1 second.
        int popupDelay = Random.Range(1, 2);
        Invoke("PopupScale", popupDelay);
    }

    void PopupScale()
    {
        if (transform.localPosition == new Vector3(0.4f, 0.7f, 0))
        {
            DG.Tweening.Sequence mySequence = DOTween.Sequence();
            mySequence.Append(transform.DOScale(1.0f, 0.2f).SetEase(Ease.Linear));
        }
    }

    void OnMouseDown()
    {
        transform.parent.gameObject.SendMessage("OnMouseDown");
    }
}
