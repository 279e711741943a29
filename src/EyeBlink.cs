/*
 * Blinks the object by hiding its renderer for a random 2 to 4 whole seconds, then showing it for
 * 0.7 seconds, forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EyeBlink : MonoBehaviour
{
	public int delay;

	void Start()
	{
		delay = Random.Range(2, 5);
		StartCoroutine(Eyes());
	}

	IEnumerator Eyes()
	{
		while (true)
		{
			GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(delay);
			GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(0.7f);
		}
	}
}
