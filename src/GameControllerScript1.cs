/*
 * Spawns one ball at a random x within the camera's half-width when the scene starts. Spawn has no
 * loop, so the coroutine ends after its single random wait.
 */
using UnityEngine;
using System.Collections;
public class GameControllerScript1 : MonoBehaviour {
    private float maxWidth;
    public Camera cam;
    public GameObject ball;
    void Start()
    {
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        var targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        maxWidth = targetWidth.x;
        StartCoroutine (Spawn ());

    }
    void FixedUpdate()
    {

    }
    IEnumerator Spawn()
    {
        Vector3 spawnPosition = new Vector3(Random.Range(-maxWidth, maxWidth), ball.transform.position.y, 0.0f);
        Quaternion spawnRotation = Quaternion.identity;
        Instantiate(ball, spawnPosition, spawnRotation);
        yield return new WaitForSeconds(Random.Range(0.5f, 1.0f)); 
     
    
    }
}
