/*
 * Loads SceneName as the only scene and restores the normal time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TickScript : MonoBehaviour {
	public string SceneName;

	public void GameStart()
	{
		SceneManager.LoadScene(SceneName,LoadSceneMode.Single);
		Time.timeScale=1;
	}
}
