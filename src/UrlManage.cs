/*
 * A click plays this object's sound, and only the object named phone_btn opens the developer's
 * store page.
 */
using UnityEngine;

public class UrlManage : MonoBehaviour
{

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

    }
    void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
        if (gameObject.name == "phone_btn")
        {
            MoreGames();
        }
    }
}
