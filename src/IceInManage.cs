/*
 * Once its trigger meets an Ice-tagged collider, the object moves to the ForeGround layer and a
 * fill bar eases down toward 0.3. After that it slides away and saves two progress flags, and half
 * a second later it shows the spoon and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class IceInManage : MonoBehaviour
{
	public GameObject spoon;
	public GameObject hBack;
	public UnityEngine.UI.Image hFront;
	public GameObject arrow;

	private AudioSource[] sounds;
	private AudioSource sound1, sound2;
	public GameObject FaceExpressionObject;

	private Vector3 finalPos = new Vector3(10, 0, 0);

	// Use this for initialization
	private void Start()
	{
		// Needs at least two AudioSource components on this object; the second plays on contact.
		sounds = GetComponents<AudioSource>();
		sound1 = sounds[0];
		sound2 = sounds[1];
	}

	// Update is called once per frame
	private void Update()
	{
		if (GetComponent<Renderer>().sortingLayerName == "ForeGround")
		{
			// Lerp with Time.deltaTime closes only a fraction of the remaining gap per frame, so
			// the fill approaches 0.3 without reaching it, which is why the test below uses 0.31.
			hFront.fillAmount = Mathf.Lerp(hFront.fillAmount, .3f, Time.deltaTime);
		}

		if (GetComponent<Renderer>().sortingLayerName == "ForeGround" && hFront.fillAmount <= .31f)
		{
			GetComponent<AudioSource>().enabled = true;
			hBack.SetActive(false);
			transform.position = Vector3.MoveTowards(transform.position, transform.position - finalPos, Time.deltaTime * 15);
			PlayerPrefs.SetInt("SavedLeve4", 1);
			PlayerPrefs.SetInt("showpopupicon", 1);
			StartCoroutine(IceWait());
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Ice" && other.tag != "Tmeter")
		{
			sound2.Play();
			GameObject.Find("DoctorKids_level 3_red forehead").SetActive(false);
			arrow.SetActive(false);
			other.gameObject.SetActive(false);
			GetComponent<Renderer>().sortingLayerName = "ForeGround";
			GetComponent<Renderer>().sortingOrder = 1;
		}
	}

	IEnumerator IceWait()
	{
		yield return new WaitForSeconds(.5f);

		// The happy expression is set only if the spoon was still hidden at this point.
		if (!spoon.activeSelf)
		{
			FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY, false);
		}

		spoon.SetActive(true);
		Destroy(gameObject);
	}
}
