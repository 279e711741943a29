/*
 * Loops forever from Start: shows dog and hides this Image for 4 seconds, then reverses both for
 * 0.7 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MinigameAnam : MonoBehaviour {
	
	
	public GameObject dog;
	void Start () {
	    StartCoroutine (Eyes());
	}
	
	IEnumerator Eyes()
	{
	   // Stops only when the coroutine's object is disabled or destroyed.
	   while(true)
	  {
		   dog.SetActive(true);
		    GetComponent<Image>().enabled = false;
	        yield return new WaitForSeconds(4.0f);
		    GetComponent<Image>().enabled = true;
		    dog.SetActive(false);
	        yield return new WaitForSeconds(.7f);
		  
	  }
	}
}
