/*
 * Destroys this object after half a second; OnDestroy then activates jarspoonanimation.
 */
using UnityEngine;

public class JarSpoonMove : MonoBehaviour 
{
	public GameObject jarspoonanimation; 
	void Start()
	{
		GameObject.Destroy(gameObject,0.5f);	
	}

	void OnDestroy()
	{
		jarspoonanimation.SetActive(true);
	}
}
