/*
 * Shows the saved star count, or 5 when none is stored, and BackMap loads the mainmenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class BackToMap : MonoBehaviour
{

	public static bool flagmainscene =false;
	public GameObject stars;
	
	void Start ()
	{
		stars.GetComponent <Text> ().text =PlayerPrefs.GetInt ("stars",5).ToString() ;
	}

	public void BackMap ()
	{
		AdmobIntersitialLoader.IsBannerShowing (false);
		// Both branches load the same scene; the flag only decides whether it is reset first.
		if (flagmainscene) 
		{
			flagmainscene=false;
			Application.LoadLevel ("mainmenu");
		}
		else
		{
			Application.LoadLevel ("mainmenu");
		}
		
	}
}
