/*
 * Counts toys snapped onto same-named children of this object and, once six have landed, fades to
 * another scene two seconds later.
 */
using UnityEngine;

public class ToysMinigame : MonoBehaviour 
{
	public GameObject particle;
	/// <summary>
	/// Static, so the tally is shared by every instance and outlives scene loads; it is set back to
	/// zero when the sixth toy lands.
	/// </summary>
	static int toyscount = 0;
	void OnTriggerEnter2D(Collider2D col)
	{
		// Only a collider whose name matches a child of this object counts; that child's scale and
		// position become the toy's tween targets.
		if(transform.Find(col.gameObject.name) != null)
		{
			GetComponent<AudioSource>().Play();
			col.GetComponent<BoxCollider2D>().enabled = false;
			Destroy(col.GetComponent<DragScript>());
			col.gameObject.AddComponent<CCScaleTo>().create(transform.Find(
				col.gameObject.name).localScale, 1f);
			col.gameObject.AddComponent<CCMoveTo>().create(transform.Find(
				col.gameObject.name).transform.position, 1f, true);
			toyscount++;
			print(toyscount);
			if(toyscount >= 6)
			{
				toyscount = 0;
				Invoke("changeScene", 2f);
			}
			
		}
	}

	void changeScene()
	{
		AutoFade.LoadLevel("toyminigambackscene",1f,1f,Color.black);
	}
	
}
