/*
 * Turns clickable stickers into a twelve-step matching game: clicking a sticker whose GameObject
 * name equals the shared static currenttag sends a copy jumping onto the next slot of the upper
 * brace for the first six matches and of the lower brace for the next six. Each copy's sprite is
 * recorded with StickersManager and the clicked original is destroyed. A click on any other
 * sticker shows a wrong mark and clears the tag. The static index, count and completion flag are
 * shared by every sticker, so slots fill in one running order. After the twelfth match,
 * JumpCompleted hands the collected sprites to BracesFix and removes the minigame.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BracesMinigame : MonoBehaviour
{
    public AudioSource wrongSound, taskcompleteSound;
    public AudioSource[] correctSoundList;
    /// <summary>
    /// currenttag is matched against this object's name as a string, and every click resets it to
    /// -1.
    /// </summary>
    public static int currenttag=-1,lasttag=-1;
    public GameObject wrongprefab;
    public GameObject correctprefab;
    public GameObject stickermanager;
    /// <summary>
    /// index picks the slot child (0 to 5) and count how many matches have been made (0 to 11).
    /// Both are static, so they are shared by all stickers.
    /// </summary>
    static int index = 0,count = 0;
    static bool minigamecompleted = false;
    public GameObject upperbrace,lowerbrace;
    void OnMouseDown()
    {
        if (minigamecompleted)
        {
            return;
        }
        if (currenttag.ToString().Equals(gameObject.name))
        {
            // With an int argument, Random.Range excludes the upper bound, so only the first two
            // entries of correctSoundList are played.
            int j=Random.Range(0,2);
            correctSoundList[j].Play();
            taskcompleteSound.PlayOneShot(taskcompleteSound.clip);
            // The first six matches (count 0 to 5) go to the upper brace and the rest go to the
            // lower brace.
            if (count<6)
            {
                Vector3 targetpos = upperbrace.transform.GetChild(index).transform.position;
                Vector3 targetscale = upperbrace.transform.GetChild(index).transform.localScale;
                GameObject sticker = Instantiate(this.gameObject, transform.position, Quaternion.identity);
                // Scaling waits 0.666s and lasts 0.333s, so it finishes together with the 1s jump.
                sticker.transform.DOScale(targetscale, 0.333f).SetEase(Ease.Linear).SetDelay(0.666f);
                sticker.GetComponent<SpriteRenderer>().sortingOrder = 3;
                sticker.transform.DOJump(targetpos, 4, 1, 1.0f).SetEase(Ease.Linear).OnComplete(JumpCompleted);
                sticker.transform.parent = upperbrace.transform;
                // The clone loses its script and collider, so it stays on the brace and can't be
                // clicked again.
                Destroy(sticker.GetComponent<BracesMinigame>());
                Destroy(sticker.GetComponent<BoxCollider2D>());
                stickermanager.GetComponent<StickersManager>().StickerSelectedArr.Add(sticker.GetComponent<SpriteRenderer>().sprite);
            }
            else{
                Vector3 targetpos = lowerbrace.transform.GetChild(index).transform.position;
                Vector3 targetscale = lowerbrace.transform.GetChild(index).transform.localScale;
                GameObject sticker = Instantiate(this.gameObject, transform.position, Quaternion.identity);
                sticker.transform.DOScale(targetscale, 0.333f).SetEase(Ease.Linear).SetDelay(0.666f);
                sticker.GetComponent<SpriteRenderer>().sortingOrder = 3;
                sticker.transform.DOJump(targetpos, 4, 1, 1.0f).SetEase(Ease.Linear).OnComplete(JumpCompleted);
                sticker.transform.parent = lowerbrace.transform;
                Destroy(sticker.GetComponent<BracesMinigame>());
                Destroy(sticker.GetComponent<BoxCollider2D>());
                stickermanager.GetComponent<StickersManager>().StickerSelectedArr.Add(sticker.GetComponent<SpriteRenderer>().sprite);
            }
            count++;
            // On the twelfth match, count wraps to 0 and the completion flag blocks any further
            // clicks.
            if(count>=12){
                  count=0;
                  minigamecompleted = true;
            }
            index++;
            // After the sixth upper slot, index wraps to 0 so the lower brace is filled from its
            // first slot.
            if(index>5){
                    index=0;
            }
            GameObject mark=Instantiate(correctprefab,transform.position,Quaternion.identity);
            Sequence s = DOTween.Sequence();
            s.Append(mark.transform.DOScale(1.5f,0.2f).SetEase(Ease.Linear));
            s.Append(mark.GetComponent<SpriteRenderer>().DOFade(0, 0.1f).SetEase(Ease.Linear));
            Destroy(mark,0.3f);
            Destroy(gameObject);

            if(lasttag==-1)
            {
            }
            else if(lasttag==currenttag)
            {
                lasttag=-1;
            }
                
            currenttag=-1;
            stickermanager.GetComponent<StickersManager>().ShowQuestionMark();
        }
        else
        {
            GameObject mark=Instantiate(wrongprefab,transform.position,Quaternion.identity);
            Sequence s = DOTween.Sequence();
            s.Append(mark.transform.DOScale(1.5f,0.2f).SetEase(Ease.Linear));
            s.Append(mark.GetComponent<SpriteRenderer>().DOFade(0, 0.1f).SetEase(Ease.Linear));
            Destroy(mark,0.3f);
            wrongSound.Play();
            currenttag=-1;
        }
    }
    /// <summary>
    /// Runs when a copy lands and reads index as it stands at that moment. Index 0 with the game
    /// still running means the upper row has just finished, so the upper brace is shown.
    /// </summary>
    void JumpCompleted(){
        if(index==0 && !minigamecompleted){
            stickermanager.GetComponent<StickersManager>().ShowUpperBrace();
        }
        if(minigamecompleted){
            GameObject bracesref=GameObject.Find("character").transform.Find("braces").gameObject;
            List<Sprite> newlist=stickermanager.GetComponent<StickersManager>().StickerSelectedArr;
            bracesref.GetComponent<BracesFix>().ShowBraces(newlist);
            minigamecompleted=false;
            Destroy(GameObject.Find("bracesminigame").gameObject,0.5f);
        }
    }
}
