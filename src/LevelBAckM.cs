using UnityEngine;
using DG.Tweening;

public class LevelBAckM : MonoBehaviour {

	/// <summary>
	/// Goes straight to the mini-games scene without resetting level progress, at normal speed.
	/// </summary>
	public void Back()
	{
		Time.timeScale = 1;
		Application.LoadLevel("MiniGamesD");
	}
}
