/*
 * Makes a draggable object that follows the pointer while pressed and shows an arrow for duration
 * seconds. When released, it slides back to a fixed rest point at 15 units per second.
 */
using System.Collections;
using UnityEngine;

public class IcePack : MonoBehaviour
{
	private bool drag;
	public GameObject iceIn;
	public GameObject arrow;
	public float duration;
	Coroutine m_coroutine;

	private Vector3 pos = new Vector3(2.12f, -2.18f, 0);

	private void OnMouseDown()
	{
		// Stopping the earlier coroutine keeps an old timer from hiding the arrow too soon after a
		// new press.
		if (m_coroutine != null)
		{
			StopCoroutine(m_coroutine);
		}
		
		m_coroutine = StartCoroutine(ArrowSequence());
		
		
		drag = true;
	}

	private void OnMouseUp()
	{
		arrow.SetActive(false);
		drag = false;
	}

	private void Start()
	{
		Destroy(GameObject.Find("Check Up_tool_thermometer"));
		GetComponent<AudioSource>().Play();
	}

	private void Update()
	{
		if (!drag)
		{
			transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 15);
		}
		else
			if (drag)
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector2(mousePos.x, mousePos.y);
		}
	}
	    
	IEnumerator ArrowSequence()
	{
		arrow.SetActive(true);
		yield return new WaitForSeconds(duration);
		arrow.SetActive(false);
	}
}
