using UnityEngine;
using DG.Tweening;

public class LevelBAckM : MonoBehaviour {

	/// <summary>
	/// Goes straight to the mini-games scene without resetting level progress.
	/// </summary>
	public void Back()
	{
		Application.LoadLevel("MiniGamesD");
	}
}
