/*
 * At start, tweens this object's rotation and position to match righteeth over `time` seconds,
 * then briefly spawns starparticle there for one second.
 */
using UnityEngine;
using DG.Tweening;
public class BracesTeethFix : MonoBehaviour
{
    public GameObject righteeth;
    public GameObject starparticle;
    public float time;
    void Start()
    {
        transform.DORotate(righteeth.transform.eulerAngles, time, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(()=>showparticle());
        transform.DOMove(righteeth.transform.position, time, false).SetEase(Ease.Linear);
    }

    void showparticle()
    {
        Destroy(Instantiate(starparticle,righteeth.transform.position,righteeth.transform.rotation),1.0f);
    }
}
