/*
 * Thermometer tool that follows the mouse while held and otherwise glides back to a rest position;
 * pressing makes its second collider a trigger and shows the open mouth, and releasing reverts
 * both.
 */
using UnityEngine;
using System.Collections;

public class thermometerScript : MonoBehaviour {
	Collider2D[] colls;
	Collider2D coll2;
	public GameObject mOpen;
	public GameObject sLips;
	public bool drag;
	Vector3 pos=new Vector3(2.24f,-2.18f,0);

	void OnMouseDown()
	{
		coll2.isTrigger=true;
		mOpen.SetActive(true);
		drag=true;
	}
	void OnMouseUp()
	{
		coll2.isTrigger=false;
		mOpen.SetActive(false);
		drag=false;
	}



	// Use this for initialization
	void Start () {
	
		colls=GetComponents<Collider2D>();
		// The object needs at least two Collider2D components; index 1 is the one that is toggled.
		coll2=colls[1];
		Destroy(GameObject.Find("Check Up_tool_stethoscope"));
		GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(drag)
		{
			Vector3 mousePos=Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The pointer sits 0.6 to the right of the tool and 0.4 below it.
			transform.position=new Vector2(mousePos.x-0.6f,mousePos.y+0.4f);
			GetComponent<AudioSource>().enabled=false;
		}
		else
		{
			transform.position=Vector3.MoveTowards(transform.position,pos,Time.deltaTime*15);
		}
		// MoveTowards lands exactly on its target, so this equality holds once the tool is at
		// rest, and the coroutine then disables the sound after 1 second.
		if(transform.position==pos)
		{
			StartCoroutine(Wait());
		}
	
	}
	IEnumerator Wait()
	{  
		yield return new WaitForSeconds(1f);
		GetComponent<AudioSource>().playOnAwake=true;
		GetComponent<AudioSource>().enabled=false;
	}
}
