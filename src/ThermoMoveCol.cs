/*
 * Handles the thermometer-in-mouth step: a trigger contact swaps in the in-mouth sprite at a fixed
 * spot and starts a bar filling toward 0.85. At 0.84 the object moves in the negative x direction
 * and disables the kid's collider. After 0.4 s it enables the ice pack and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ThermoMoveCol : MonoBehaviour {
private bool drag;
	public GameObject sLips;
	public GameObject mouthLips;
public GameObject hBack;
public Image hFront;
	bool inMouth;
	Vector3 finalPos=new Vector3(10,0,0);
	Vector3 tpos=new Vector3(0.67f,-0.1f,0);
	void OnMouseDown()
	{
		drag=true;
	}
	void OnMouseUp()
	{
		drag=false;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(inMouth)
		{
		// A Lerp factor of deltaTime closes only part of the gap each frame, so the value nears
		// 0.85 without settling on it; this is why the check below uses 0.84.
		hFront.fillAmount=Mathf.Lerp(hFront.fillAmount,0.85f,Time.deltaTime);
		}
		if(hFront.fillAmount>=0.84f)
		{
			GetComponent<AudioSource>().enabled=true;
			transform.position=Vector3.MoveTowards(transform.position,transform.position-finalPos,Time.deltaTime*30);
		GameObject.Find("DoctorKids_character_kid boy 1").GetComponent<Collider2D>().enabled=false;
		StartCoroutine(WaiIce());
		}

	}
	void OnTriggerEnter2D(Collider2D other)
	{
		GetComponent<Collider2D>().enabled=false;
		GetComponent<SpriteRenderer>().sprite=GameObject.Find("thermometer 2_in mouth").GetComponent<SpriteRenderer>().sprite;
		transform.position=tpos;
		hBack.SetActive(true);
		inMouth=true;
	}
	IEnumerator WaiIce()
	{
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("ice_pack").GetComponent<IcePack>().enabled=true;
		GameObject.Find("ice_pack 1").GetComponent<Collider2D>().enabled=true;
		GetComponent<ThermoMoveCol>().enabled=false;
		Destroy(gameObject);

	}
}
