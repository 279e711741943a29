/*
 * Caches the bird's control component at start; LevelLoad restores normal time, hides the panel,
 * success object and bird, loads the MiniGamesD scene, then deactivates this button's parent.
 */
using UnityEngine;
using DG.Tweening;
public class ButtonScritp : MonoBehaviour {

	public GameObject levelBAck;
	public GameObject levelfront;
    public GameObject levelBAck1;
    public GameObject levelfront1;
    public GameObject levelBAck2;
    public GameObject levelfront2;
    public GameObject crssButton;
    public GameObject panel;
    public GameObject sucess;

    GameObject bird;
    BridControlScript birdControl;



    // Use this for initialization
    void Start () {

        // GameObject.Find only searches active objects, so Bird must be active when Start runs.
        bird = GameObject.Find("Bird");
        birdControl = bird.GetComponent<BridControlScript>();

        


    }

	public void LevelLoad()
    {
        // Time.timeScale persists across scene loads, so a paused value of 0 would otherwise carry
        // into the new scene.
        Time.timeScale = 1;
        panel.SetActive(false);
        sucess.SetActive(false);
        GameObject.Find("Bird").SetActive(false);
        Application.LoadLevel("MiniGamesD");
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
