/*
 * Moves an object leftward at a random height and destroys it after five seconds; Cloud-tagged
 * objects get a random speed.
 */
using System.Collections;
using UnityEngine;

public class HeartControlScript : MonoBehaviour
{
	private Vector3 position;
	private int n;


	// Use this for initialization
	private void Start()
	{
		// The int Random.Range excludes 3, so y is -1, 0, 1 or 2.
		position = new Vector3(0, Random.Range(-1, 3), 0);
		this.transform.position = new Vector3(this.transform.position.x, position.y, 0);
		Destroy(this.gameObject, 5);

		if (this.gameObject.transform.tag == "Cloud")
		{
			// roll is 0 to 4, so about one cloud in five moves at 4.5 instead of 3.
			int roll = Random.Range(0, 5);

			if (roll == 3)
			{
				speed = 4.5f;
			}
			else
			{
				speed = 3f;
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
		HeartMove();
	}

	private void HeartMove()
	{
		// The target is recomputed 10 units to the left every frame, so the object moves left at a
		// steady speed units per second.
		transform.position = Vector2.MoveTowards(transform.position, transform.position - pos, speed * Time.deltaTime);
	}

	private Vector3 pos = new Vector3(10, 0, 0);
	private float speed = 3.0f;

	IEnumerator MoveWait()
	{
		yield return new WaitForSeconds(1.0f);
		HeartMove();
		yield return new WaitForSeconds(2.0f);
	}
}
