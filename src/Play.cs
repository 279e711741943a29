/*
 * Backs the main-menu buttons. OnMouseDown branches on this GameObject's name, so one script
 * serves the play button and three cross-promotion buttons. Start makes sure an interstitial ad
 * for the GameStart location is cached. The play button logs an analytics event, loads the Map
 * scene through a fade, and shows the cached interstitial or caches one.
 */
using UnityEngine;

public class Play : MonoBehaviour
{
    public void MapLevel()
    {
        AddMap.count = 0;
        // Turning the collider off blocks repeat taps while the fade runs.
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<AudioSource>().Play();
        AutoFade.LoadLevel("Map", 0.7f, 0.5f, Color.black);
    }

    void Start()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameStart))
        {
            //ads available
            Debug.Log("we have interstitial for screen = GameStart.");
        }
        else
        {
            //no ads available, cache one for next time
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameStart);
            Debug.Log("caching chartboost for screen = GameStart.");
        }
    }

    void OnMouseDown()
    {
        // Each cross-promotion button plays its click sound, sends a named screen event to the
        // analytics manager and opens its store page in the browser.
        if (gameObject.name.Equals("crossprombtn2"))
        {
            GetComponent<AudioSource>().Play();
            FlurryAnalyticsManager.getInstance().SendScreeninfo("CrossProm_MM_SweetBabyDayCare2");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sweet.baby.story.free.daycare2");

        }
        if (gameObject.name.Equals("crossprombtn3"))
        {
            GetComponent<AudioSource>().Play();
            FlurryAnalyticsManager.getInstance().SendScreeninfo("CrossProm_MM_KittyMeowLove");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.My.Kitty.Meow.Love.Cute.Fluffy.Cat.Friend.free.games");

        }
        if (gameObject.name.Equals("crossprombtn4"))
        {
            GetComponent<AudioSource>().Play();
            FlurryAnalyticsManager.getInstance().SendScreeninfo("CrossProm_MM_ZooColoringPages");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.coloring.games.book.zoo.animals");

        }
        if (gameObject.name.Equals("play-button"))
        {
            FlurryAnalyticsManager.getInstance().SendScreeninfo("MM_Play_btn");
            MapLevel();
            // Shrinks the button to 0.8 scale; if no interstitial is ready, one is cached instead
            // of shown.
            transform.localScale = new Vector2(0.8f, 0.8f);
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameStart))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameStart);
            }
            else
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameStart);
            }
        }
    }

}
