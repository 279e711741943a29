using UnityEngine;

public class TyreRotateScriptMini : MonoBehaviour
{
    public GameObject transBg;
    public GameObject LNumber;
    // Use this for initialization
    void Start()
    {
		LNumber.SetActive (true);
        transBg.SetActive(true);
        // Read by WeldingScritp at Start; the map returns after three seconds.
        PlayerPrefs.SetInt("unlMini", 1);
        Invoke("GotMap", 3f);
    }

    void GotMap()
    {
        AutoFade.LoadLevel("Map", 1f, .5f, Color.black);

    }
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * 100);
    }
}
