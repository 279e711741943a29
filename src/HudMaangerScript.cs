/*
 * Fixes the camera to a 2:3 aspect and, on every map, shows the simple HUD with the score HUD
 * hidden.
 */
using UnityEngine;

public class HudMaangerScript : MonoBehaviour
{
	public GameObject hudWithScore;
	public GameObject hudSimple;

	// Use this for initialization
	private void Start()
	{
		Camera.main.aspect = 0.6666667f;
		if (MiniGameDOScritp.mapCount == 4)
		{
			hudWithScore.SetActive(false);
			hudSimple.SetActive(true);
		}
		else
		{
			hudSimple.SetActive(true);
			hudWithScore.SetActive(false);
		}
	}
}
