using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class MainMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Camera.main.aspect = 2f / 3f;
        AnimateRemoveAdsbtn();
    }

    #region Transitions


    void OnMouseDown() //member function
    {
        if (gameObject.name.Equals("play-button"))
        {
            GetComponent<AudioSource>().Play();
            AdmobIntersitialLoader.IsBannerShowing(true);
            AutoFade.LoadLevel("selectionscene", 0.5f, 0.5f, Color.black);
        }

        if (gameObject.name.Equals("mini-games-button"))
        {
            AdmobIntersitialLoader.IsBannerShowing(true);
            GetComponent<AudioSource>().Play();
            Application.LoadLevel("MiniGamesD");
		Firebase.Analytics.FirebaseAnalytics.LogEvent("MM_MiniGames_Btn");
        }
        if (gameObject.name.Equals("rate us"))
        {

            GetComponent<AudioSource>().Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quarinia.crazy.mad.kids.dentist.fun.hospital.adventure");
		Firebase.Analytics.FirebaseAnalytics.LogEvent("MM_RateUs_Btn");
        }
        #region ouradvertisementsiconslinks
        if (gameObject.name.Equals("kitty_icon"))
        {
            GetComponent<AudioSource>().Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quarinia.My.Kitty.Meow.Love.Cute.Fluffy.Cat.Friend.free.games");
        }
        if (gameObject.name.Equals("sweet baby 2_icon"))
        {
            GetComponent<AudioSource>().Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.lantetia.sweet.baby.story.free.daycare2");

        }
        if (gameObject.name.Equals("zoo coloring_icon"))
        {
            GetComponent<AudioSource>().Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quarinia.coloring.games.book.zoo.animals");

        }
        if (gameObject.name.Equals("kiddoctor2"))
        {
            GetComponent<AudioSource>().Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quarinia.doctor.kids.hospital.free.app");

        }
        #endregion

        if (this.gameObject.name.Equals("main menu_remove ads button"))
        {
            GetComponent<AudioSource>().Play();
            ShowPurchaseDialogue();
	Firebase.Analytics.FirebaseAnalytics.LogEvent("MM_RemoveAds_Btn");
        }
    }
    #endregion

    #region removeads
    private void ShowPurchaseDialogue()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            print("show purchase dialogue");
            string title = "Remove Ads";
            string message = "Do you want to remove ads? If you have already purchased it, please click restore.";
            string positive = "BUY";
            string negative = "RESTORE";
            string _remindClick = "CANCEL";
            MobileNativeRateUs prompt = new MobileNativeRateUs(title, message, positive, _remindClick, negative);
            prompt.OnComplete += OnDialogClose;
            prompt.Start();
        }
    }
    private void OnDialogClose(MNDialogResult result)
    {

        switch (result)
        {
            case MNDialogResult.RATED:
                GameObject.Find("IAB").GetComponent<InappManager>().BuyProduct("com.quarinia.crazychildrendentist.removeads");
                Debug.Log("buy btn clicked");
                break;
            case MNDialogResult.REMIND:
                Debug.Log("cancel btn clicked");
                break;
            case MNDialogResult.DECLINED:
                GameObject.Find("IAB").GetComponent<InappManager>().RestoreTransactions();
                Debug.Log("restore btn clicked");
                break;
        }
    }
    #endregion

    private void AnimateRemoveAdsbtn()
    {
        if (gameObject.name.Equals("main menu_remove ads button"))
        {
            Sequence sequence = DOTween.Sequence();
            float delay = UnityEngine.Random.Range(2f, 3f);
            sequence.Append(transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), .25f).SetEase(Ease.Linear))
                .Append(transform.DOScale(new Vector3(.9f, .9f, .9f), .25f).SetEase(Ease.Linear))
                .SetDelay(delay)
                .OnComplete(AnimateRemoveAdsbtn);
        }
    }
}
