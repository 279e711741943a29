/*
 * Fades to Map three seconds after start. Once the Front image is completely filled, it swaps the
 * lip objects, shows the sound, particle and home objects, and saves the level and popup flags.
 */
using UnityEngine;
using UnityEngine.UI;
public class UnlockerLevel2 : MonoBehaviour {
    public Image Front;

    public GameObject homeButton;
    public GameObject smLip;
    public GameObject sdLip;
    public GameObject snd;
    public GameObject part;

    public GameObject levelunlockraysobj;

    // Use this for initialization
    void Start ()
    {
        Invoke("LoadLevel", 3f);       

    }

    void LoadLevel()
    {
        AutoFade.LoadLevel("Map", 1f, .5f, Color.black);
    }

    // Update is called once per frame
    void Update ()
    {      
        // This runs every frame while fillAmount is exactly 1, writing the same PlayerPrefs values
        // each time.
        if (Front.fillAmount == 1)
        {          
            snd.SetActive(true);
            // The particle object is optional.
            if (part != null)
            {
                part.SetActive(true);
            }
            sdLip.SetActive(false);
            smLip.SetActive(true);
            homeButton.SetActive(true);
            PlayerPrefs.SetInt("SavedLeve1", 1);
            PlayerPrefs.SetInt("showpopupicon", 1);



        }
    }
}
