/*
 * On Start, sends OnMouseUp to this object, then makes starobj visible at scale zero at the world
 * origin and parents it here. A DOTween sequence grows the star to full size in 0.5 seconds, plays
 * its AudioSource and moves it to the world-space endpoint. A second sequence calls stopstarrotate
 * after 2 seconds.
 */
using UnityEngine;
using DG.Tweening;
public class Staranimation : MonoBehaviour {
    public Vector3 endpoint;
    public GameObject starobj;
	// Use this for initialization
	void Start () {
        gameObject.SendMessage("OnMouseUp");
        starobj.GetComponent<SpriteRenderer>().enabled = true;
        starobj.transform.localScale = Vector3.zero;
        // The position is set before parenting. Assigning the parent keeps world position, so the
        // star still starts at the origin.
        starobj.transform.position = new Vector3(0, 0, 0);
        starobj.transform.parent = gameObject.transform;
        starobj.name = "star";
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(starobj.transform.DOScale(1, 0.5f).SetEase(Ease.Linear).OnComplete(playstarsound));
     mySequence.Append(starobj.transform.DOMove(endpoint, 0.5f));
        Sequence mySequence1 = DOTween.Sequence();
        mySequence1.Append(starobj.transform.DOScale(1, 1f).SetEase(Ease.Linear).SetDelay(1f).OnComplete(stopstarrotate));
    }
    void playstarsound()
    {
        starobj.GetComponent<AudioSource>().Play();
    }
    void stopstarrotate()
    {
        
    }
}
