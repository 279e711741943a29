using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class LevelManager : MonoBehaviour
{
    public GameObject popup;
    public GameObject story;
    public Text numberofstars;
    public List<Sprite> StoriesList;
    public List<GameObject> LevellockList;
    public List<GameObject> LevelList;
    public int tag;
    public GameObject starsbg;
    public GameObject earmorestarsbg;
    public GameObject notenoughstarsbg;
    public GameObject levelunlockrays;
    public GameObject videocompletediag;

    // Use this for initialization
    void Start()
    {
        starsbg.transform.Find("stars").GetComponent<Text>().text =
            PlayerPrefs.GetInt("stars", 5).ToString();
        
        if (PlayerPrefs.GetInt("showpopupicon", 1) == 1)
        {
            ShowPopupIcon();
        }

        unlocklevels();
        showArrow();

    }
    void ShowPopupIcon()
    {
        int levelnumber = PlayerPrefs.GetInt("Levels", 0);
        if (levelnumber < LevellockList.Count)
        {
            LevellockList[levelnumber].transform.Find("popup").GetComponent<Image>().enabled = true;
        }
    }
    public  void ShowPopup()
    {
        GameObject selectedlevel = EventSystem.current.currentSelectedGameObject;
        print(selectedlevel.name);
        if (selectedlevel.GetComponent<RectTransform>().Find("popup").GetComponent<Image>().enabled)
        {
            if (selectedlevel.name.Equals("1Dis"))
            {
                tag = 1;
                numberofstars.text = "1";
				                story.GetComponent<Image>().sprite = StoriesList[0];
       
            }
            if (selectedlevel.name.Equals("2Dis"))
            {
                tag = 2;
                numberofstars.text = "2";
                story.GetComponent<Image>().sprite = StoriesList[1];
            }
            if (selectedlevel.name.Equals("MgDis"))
            {
                tag = 3;
                numberofstars.text = "3";
                story.GetComponent<Image>().sprite = StoriesList[2];
            }
            if (selectedlevel.name.Equals("3Dis"))
            {
                tag = 4;
                numberofstars.text = "4";
                story.GetComponent<Image>().sprite = StoriesList[3];
            }
            if (selectedlevel.name.Equals("4Dis"))
            {
                tag = 5;
                numberofstars.text = "5";
                story.GetComponent<Image>().sprite = StoriesList[4];
            }
            if (selectedlevel.name.Equals("5Dis"))
            {
                tag = 6;
                numberofstars.text = "6";
                story.GetComponent<Image>().sprite = StoriesList[5];
            }
            if (selectedlevel.name.Equals("6Dis"))
            {
                tag = 7;
                numberofstars.text = "7";
                story.GetComponent<Image>().sprite = StoriesList[6];
            }
            if (selectedlevel.name.Equals("7Dis"))
            {
                tag = 8;
                numberofstars.text = "8";
                story.GetComponent<Image>().sprite = StoriesList[7];
            }
            if (selectedlevel.name.Equals("8Dis"))
            {
                tag = 9;
                numberofstars.text = "9";
                story.GetComponent<Image>().sprite = StoriesList[8];
            }
            if (selectedlevel.name.Equals("9Dis"))
            {
                tag = 10;
                numberofstars.text = "10";
                story.GetComponent<Image>().sprite = StoriesList[9];
            }
            if (selectedlevel.name.Equals("10Dis"))
            {
                tag = 11;
                numberofstars.text = "11";
                story.GetComponent<Image>().sprite = StoriesList[10];
            }

            popup.SetActive(true);
        }
    }
    #region popup
    public void ClosePopup()
    {
        GetComponent<AudioSource>().Play();
        popup.transform.Find("parent").GetComponent<Animator>().enabled = true;
        Invoke("StopPopupAnimation", .333f);
    }
    private void StopPopupAnimation()
    {
        popup.transform.Find("parent").GetComponent<Animator>().enabled = false;
        popup.transform.Find("parent").transform.localScale = Vector3.one;
        popup.SetActive(false);
    }
    #endregion
	
    #region advertisement
    public void ShowVideoAd()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
        if (AppLovin.IsIncentInterstitialReady())
        {
            //loaded add
            AppLovin.ShowRewardedInterstitial();
            GameObject applovinlistner = GameObject.Find("AppLovinListner");
            applovinlistner.GetComponent<AppLovinEventListner>().objselected = gameObject;
            popup.SetActive(false);
            GetComponent<AudioSource>().Play();
            CloseDilogue();
        }
        //didnot load errror
        else
        {
            Debug.Log("No video ad available.......");
            MobileNativeMessage msg = new MobileNativeMessage("Kid Doctor", "No Video Ad Available.Try Later.");
            CloseDilogue();
        }
        }
        else
        {
        CloseDilogue();
        }
    }
    private void CloseDilogue()
    {
        GameObject close = EventSystem.current.currentSelectedGameObject;
        if (close.transform.parent.parent.parent.gameObject.name.Equals("unlockpopup"))
            ClosePopup();
        if (close.transform.parent.parent.parent.gameObject.name.Equals("EarnMoreStarblackbg"))
            CloseEarnMoreStars();
        if (close.transform.parent.parent.parent.gameObject.name.Equals("NotEnooughStarsBg"))
            CloseNotEnoughStars();


    }
    #endregion
	
    public void UnlockLevel()
    {
        int stars = PlayerPrefs.GetInt("stars", 5);
        int starstounlock = int.Parse(numberofstars.text.ToString());
        if (stars >= starstounlock)
        {
            //decrease the stars
            stars = stars - starstounlock;
            PlayerPrefs.SetInt("stars", stars);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("Levels", tag);
            PlayerPrefs.Save();
            unlocklevels();
            MapLevelRaysUnlock.levelnumber = tag;
            levelunlockrays.SetActive(true);
            starsbg.transform.Find("stars").GetComponent<Text>().text = stars.ToString();
            PlayerPrefs.SetInt("showpopupicon", 0);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("LevelPlayed", 0);
            PlayerPrefs.Save();
            showArrow();
        }
        else
        {
            notenoughstarsbg.SetActive(true);
        }
        ClosePopup();
    }
    private void showArrow()
    {
        if (PlayerPrefs.GetInt("LevelPlayed") == 0)
        {
            if (PlayerPrefs.GetInt("Levels") > 0)
            {
                GameObject arrowParent = LevelList[PlayerPrefs.GetInt("Levels") - 1];
                for (int i = 0; i < arrowParent.transform.childCount; i++)
                {
                    arrowParent.transform.GetChild(i).gameObject.GetComponent<Image>().enabled = true;
                }
            }
        }
    }
    void unlocklevels()
    {
        int levelcount = PlayerPrefs.GetInt("Levels", 0);
        if (levelcount > 0)
        {
            //de-active lock levels
            for (int i = 0; i < levelcount; i++)
            {
                LevellockList[i].SetActive(false);
            }
            //active unlock levels
            for (int i = 0; i < levelcount; i++)
            {
                LevelList[i].SetActive(true);
            }
        }

    }
    public void GotoMiniGames()
    {
        GetComponent<AudioSource>().Play();
        Application.LoadLevel("MiniGamesD");
    }

    public void ShowEarnMoreStars()
    {
        GetComponent<AudioSource>().Play();
        earmorestarsbg.SetActive(true);
    }
    public void CloseEarnMoreStars()
    {
        GetComponent<AudioSource>().Play();
        earmorestarsbg.transform.Find("parent").GetComponent<Animator>().enabled = true;
        Invoke("StopEarnMorePopupAnimation", .333f);
    }
    private void StopEarnMorePopupAnimation()
    {
        earmorestarsbg.transform.Find("parent").GetComponent<Animator>().enabled = false;
        earmorestarsbg.transform.Find("parent").transform.localScale = Vector3.one;
        earmorestarsbg.SetActive(false);
    }

    public void CloseNotEnoughStars()
    {
        GetComponent<AudioSource>().Play();
        notenoughstarsbg.transform.Find("parent").GetComponent<Animator>().enabled = true;
        Invoke("StopNotEnoughStarsAnimation", .333f);
    }
    private void StopNotEnoughStarsAnimation()
    {
        notenoughstarsbg.transform.Find("parent").GetComponent<Animator>().enabled = false;
        notenoughstarsbg.transform.Find("parent").transform.localScale = Vector3.one;
        notenoughstarsbg.SetActive(false);
    }

    //Applovin
    int adcount;
    private void OnVideoCompleted()
    {
		adcount=0;
        Debug.Log("user watched the full rewarded video.");
        int stars = PlayerPrefs.GetInt("stars", 5);
        stars = stars + 2;
        PlayerPrefs.SetInt("stars", stars);
        PlayerPrefs.Save();
        GameObject.Find("stars").GetComponent<Text>().text = stars.ToString();
        videocompletediag.SetActive(true);
    }

    public void CloseVideCompleteDialogue()
    {
        GetComponent<AudioSource>().Play();
        videocompletediag.SetActive(false);
    }
}
