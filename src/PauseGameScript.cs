using UnityEngine;

/// <summary>
/// Pause panel opened from a button or the Escape key.
/// </summary>
public class PauseGameScript : MonoBehaviour
{
    public GameObject pasue;
    public GameObject bG;
    public void PauseG()
    {
        bG.SetActive(true);
        pasue.SetActive(true);
        Time.timeScale = 0;
    }
    // Update is called once per frame
    void Update () {
        // Escape pauses as PauseG does.
        if (Input.GetKey(KeyCode.Escape))
        {
            bG.SetActive(true);
            pasue.SetActive(true);
            Time.timeScale = 0;
        }
	}
}
