/*
 * Forces a 2:3 camera aspect, glides this object to the origin at 10 units per second, and on
 * click enables the stethoscope and hides the dialogue.
 */
using UnityEngine;

public class StoryScript3 : MonoBehaviour {
	
	void Start ()
	{
		UnityEngine.Camera.main.aspect = 0.66666666666666667f;
	}
	
	void Update()
	
	{
		
	transform.position = Vector3.MoveTowards(transform.position, new Vector3(0,0,0),Time.deltaTime*10);
		
	}
	
	void OnMouseDown()
	{
		
	GameObject.Find("Check Up_tool_stethoscope").GetComponent<StethoScopeScript>().enabled=true;
	GameObject.Find("dialogue_bg").SetActive(false);
	Destroy(gameObject);
			
				
	}
	
	
	
	
	
}
