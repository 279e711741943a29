/*
 * Plays a clock sequence on the parent. It slides in over 0.5 seconds and starts the tick sound,
 * while this object spins once over rotationtime after a 0.5 second delay. When the spin ends, the
 * tick stops, a ring plays and the clock shakes. After clockstaytime the clock slides left off to
 * x -7 while the parent's sound plays, and then hand is shown.
 */
using UnityEngine;
using DG.Tweening;


public class Bracesclockanimation : MonoBehaviour {

	public float rotationtime ;
	public float clockstaytime ;
	public AudioSource ringsound;
	public GameObject hand;

	// Use this for initialization
	void Start ()
	{
		transform.parent.transform.DOMove (new Vector3 (-2.32f, 1.55f, 0), 0.5f).SetEase (Ease.Linear).OnComplete(PlaytickSound);
		// -359 with FastBeyond360 turns almost a full circle instead of taking the shortest path.
		transform.DORotate (new Vector3 (0, 0, -359), rotationtime, RotateMode.FastBeyond360).SetEase (Ease.Linear).SetDelay (0.5f).OnComplete(shakeClock);
	}

	void PlaytickSound()
	{
		GetComponent <AudioSource>().Play ();
	}

	void shakeClock()
	{
		GetComponent <AudioSource>().Stop ();
		ringsound.Play ();
		GameObject clock = transform.parent.gameObject;

		// Four 0.1 second swings between 7 and -7 degrees, then an instant reset to 0, about 0.4
		// seconds in all.
		DG.Tweening.Sequence s = DOTween.Sequence ();
		s.Append (clock.transform.DORotate (new Vector3 (0, 0, 7), 0.1f, RotateMode.Fast).SetEase (Ease.Linear))
		 .Append (clock.transform.DORotate (new Vector3 (0, 0, -7), 0.1f, RotateMode.Fast).SetEase (Ease.Linear))
		 .Append (clock.transform.DORotate (new Vector3 (0, 0, 7), 0.1f, RotateMode.Fast).SetEase (Ease.Linear))
		 .Append (clock.transform.DORotate (new Vector3 (0, 0, -7), 0.1f, RotateMode.Fast).SetEase (Ease.Linear))
		 .Append(clock.transform.DORotate (new Vector3 (0, 0, 0), 0.0f, RotateMode.Fast).SetEase (Ease.Linear))
		 .OnComplete(Clockgoesout);
	}
	void Clockgoesout()
	{
		transform.parent.transform.DOMove (new Vector3 (-7, 1.55f, 0), 0.5f).SetEase (Ease.Linear).SetDelay (clockstaytime).OnComplete(Showhandonbraces);
		Invoke ("PlaySound", clockstaytime);
	}

	void PlaySound()
	{
		transform.parent.gameObject.GetComponent<AudioSource> ().Play ();
	}

	void Showhandonbraces()
	{
		hand.SetActive (true);
	}
}
