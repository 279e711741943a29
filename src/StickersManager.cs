/*
 * Every second, spawns a random sticker at this object's local position and tweens it to
 * endpointobj over movetime, then destroys it. The object named r3 also runs a prompt every 4
 * seconds. A question mark cycles colours for about 2 seconds, then ShowStickericon shows the
 * target sticker and sets BracesMinigame.currenttag. ShowQuestionMark cancels the prompt and
 * restarts it at once.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class StickersManager : MonoBehaviour {
  
   
    
    Vector3 startpoint;
    Vector3 endpoint;
    public GameObject stickerprefab;
    public GameObject endpointobj;
    public List<Sprite> StickersArr;
    public float spawntime = 1f;
    public float movetime = 3f;
    public GameObject questionmark;
    public GameObject correctsticker;
    public List<GameObject> stickersList;
    Sequence stickersequence;
    public List<Sprite> StickerSelectedArr;
    public GameObject bracelower;
    public GameObject braceupper;
	// Use this for initialization
	void Start () {
            startpoint = transform.localPosition;
        endpoint = endpointobj.transform.localPosition;
        InvokeRepeating("SpawSticker", spawntime, spawntime);
        if ((gameObject.name).Equals("r3"))

        {    
            // Only r3 gets a fresh list. Other managers use the list serialized in the Inspector.
            stickersList = new List<GameObject>();
            InvokeRepeating("animateQuestionmark", 2f, 4f);
        }

    }
    void SpawSticker()
    {
       // The index is 0 to 5, so StickersArr needs at least six sprites.
       int stickerIndex= Random.Range(0, 6);
        for (int i = 0; i < stickersList.Count; i++)
        {
            GameObject sticker = stickersList[i];
           
            // Destroyed stickers test false and are skipped. A reroll is compared only against
            // later entries. For example, with names "2" and "4" and index 2, the first entry
            // forces a reroll, and if that reroll gives 4, the second entry forces another.
            if (sticker)
            {
                if ((sticker.name).Equals(stickerIndex.ToString())){
                    stickerIndex = Random.Range(0, 6);
                }
            }
            
        }
        GameObject cloneObj = Instantiate(stickerprefab,startpoint,Quaternion.identity);
        cloneObj.GetComponent<SpriteRenderer>().sprite = StickersArr[stickerIndex];
        cloneObj.name = stickerIndex.ToString();
        // Instantiate placed the clone using startpoint as a world position, so this sets it in
        // local space.
        cloneObj.transform.localPosition = startpoint;
            cloneObj.transform.DOLocalMove(endpoint, movetime).SetRecyclable(false).SetEase(Ease.Linear);
            // The lifetime equals the tween duration, so each sticker disappears as it arrives.
            Destroy(cloneObj, movetime);
        cloneObj.transform.parent = gameObject.transform.parent.parent.transform;
            stickersList.Add(cloneObj);
    }
    void animateQuestionmark()
    {
        // currenttag stays -1 for the whole prompt and changes only in ShowStickericon.
        BracesMinigame.currenttag = -1;
        // Targets the question mark, so that ShowQuestionMark can kill the running prompt.
        Sequence mySequence = DOTween.Sequence().SetTarget(questionmark);
        questionmark.SetActive(true);
        // Color.red, yellow and blue all have full alpha, which restores the question mark after
        // ShowQuestionMark zeroes it.
        mySequence.Append(questionmark.GetComponent<SpriteRenderer>().DOColor(Color.red, 0.666f).SetEase(Ease.Linear));
        mySequence.Append(questionmark.GetComponent<SpriteRenderer>().DOColor(Color.yellow, 0.666f).SetEase(Ease.Linear));
        mySequence.Append(questionmark.GetComponent<SpriteRenderer>().DOColor(Color.blue, 0.666f).SetEase(Ease.Linear));
        // Append returns the sequence, so OnComplete fires after all four steps, roughly 2 seconds
        // in, leaving about 2 seconds before the next repeat.
        mySequence.Append(questionmark.GetComponent<SpriteRenderer>().DOFade(0f, 0f)).OnComplete(ShowStickericon);
    }

    void ShowStickericon()
    {
        
        questionmark.SetActive(false);

        int stickerIndex;
        if (BracesMinigame.lasttag == -1)
        {
            stickerIndex = Random.Range(0, 6);
        }
        else
        {
            stickerIndex = BracesMinigame.lasttag;
        }
        correctsticker.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        BracesMinigame.currenttag = stickerIndex;
        stickersequence = DOTween.Sequence();
        correctsticker.GetComponent<SpriteRenderer>().sprite = StickersArr[stickerIndex];
        // The zero-length fade after a 2-second delay hides the sticker all at once.
        stickersequence.Append(correctsticker.GetComponent<SpriteRenderer>().DOFade(0f, 0f).SetDelay(2f).SetEase(Ease.Linear));
    }
    public void ShowQuestionMark()
    {
        stickersequence.Kill();
        DOTween.Kill(questionmark);
        CancelInvoke("animateQuestionmark");
        correctsticker.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
        questionmark.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // The zero delay restarts the prompt immediately instead of waiting out the current
        // 4-second cycle.
        InvokeRepeating("animateQuestionmark", 0f, 4f);
    }
    public void ShowUpperBrace()
    {
        // Both braces move to fixed world positions over 0.5 seconds.
        bracelower.transform.DOMove(new Vector3(0f,-3.73f,0f),0.5f).SetEase(Ease.Linear);
        bracelower.GetComponent<AudioSource>().Play();
        braceupper.transform.DOMove(new Vector3(-7f, -3.73f, 0f), 0.5f).SetEase(Ease.Linear);
    }

}
