/*
 * After a delay, moves sceneOut toward x = -8.66, then shows the home button, destroys every
 * object in scene, reveals plaster and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SmanageScript : MonoBehaviour {

    public GameObject plaster;
    public GameObject sceneOut;
    public List<GameObject> scene;
    public GameObject homeButton;

    private Vector3 scencePosOut = new Vector3(-8.66f, 0, 0);


	void Start () {
	    
	}

    // Update is called once per frame
    void Update()
    {
        StartCoroutine(Wait());
    }

    /// <summary>
    /// Waits 1 s, steps sceneOut by up to 10 units per second of frame time, waits another second,
    /// then tears down.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);

        sceneOut.transform.position = Vector3.MoveTowards(sceneOut.transform.position, scencePosOut, Time.deltaTime * 10);        

        yield return new WaitForSeconds(1);

        homeButton.SetActive(true);

        foreach (GameObject t in scene)
        {
            Destroy(t);
        }        

        plaster.SetActive(true);        

        Destroy(gameObject);
    }
}
