using UnityEngine;

public class HbuttonActive : MonoBehaviour
{
	public GameObject hButton;
	// Use this for initialization

	private void Start()
	{
		// Forces the button on whenever this scene object starts.
		hButton.SetActive(true);
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
