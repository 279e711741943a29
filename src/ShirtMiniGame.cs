/*
 * Runs a shirt-dressing screen. Tab buttons switch between three scroll views. Item buttons, named
 * by their 1-based number, either set the shirt sprite, show a pattern overlay, or spawn a new
 * sticker on the shirt. Each item button's child "lock" image decides whether the item is applied
 * or the in-app store opens instead. Stickers are tracked in StickersList, so the recycle button
 * can destroy them and the finish step can strip their DragSticker components.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class ShirtMiniGame : MonoBehaviour {

	public List<Sprite> ShirtSprtList;
	public List<Sprite> PatternsSprtList;
	public List<GameObject> StickersPrefabList;
	/// <summary>
	/// Holds each sticker spawned by ShowSticker; an entry turns null once its sticker is
	/// destroyed, and Update drops such entries.
	/// </summary>
	public List<GameObject> StickersList=new List<GameObject>();
	public List<GameObject> Objects_toHide_List;

	/// <summary>
	/// Tab buttons that ShowHighLitedButton compares by name with the clicked button.
	/// </summary>
	public List<GameObject> btntoHighLightList;

	public GameObject ShirtSelected;
	public GameObject PatternSelected;

	public GameObject Shirtsscrollview;
	public GameObject Patternsscrollview;
	public GameObject Stickersscrollview;
	public GameObject FaceExpressionObj;

	public GameObject LevelCompleteParticle;
	public GameObject LevelCompleteObj;
	public GameObject homebtn;
	public GameObject InappStore;

	public List<GameObject> LockList;

	// Use this for initialization
	void Start () {
		if (homebtn != null) {
			homebtn.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the Image of every entry in LockList; Update calls this on each frame.
	/// </summary>
	void RemoveLocks()
	{
		foreach (GameObject item in LockList) {
			item.GetComponent<Image>().enabled=false;
		}
	}

	
	public void ShowShirt()
	{
		// The clicked button supplies both the lock state and the list index: a button named "3"
		// selects element 2. A name that is not an integer makes int.Parse throw, and the button
		// needs a child called "lock" with an Image.
		GameObject button=EventSystem.current.currentSelectedGameObject;
		// An enabled lock image marks the item as locked, so the store opens instead.
		if(!button.transform.Find("lock").GetComponent<Image>().enabled)
		{
			ShirtSelected.GetComponent<Image>().sprite=ShirtSprtList[int.Parse(button.name)-1];
			GetComponent<AudioSource>().Play();
		}
		else
		{
			InappStore.SetActive(true);
			HideHomebtn();
		}
	}
	
	public void ShowPattern()
	{
		GameObject button=EventSystem.current.currentSelectedGameObject;
		if(!button.transform.Find("lock").GetComponent<Image>().enabled)
		{
			PatternSelected.GetComponent<Image>().sprite=PatternsSprtList[int.Parse(button.name)-1];
			// RecyleBinBtn hides the pattern image, so choosing a pattern has to enable it again.
			PatternSelected.GetComponent<Image>().enabled=true;
			GetComponent<AudioSource>().Play();
		}
		else
		{
			InappStore.SetActive(true);
			HideHomebtn();
		}
	}
	
	public void ShowSticker()
	{
		GameObject button=EventSystem.current.currentSelectedGameObject;
		if(!button.transform.Find("lock").GetComponent<Image>().enabled)
		{
			// Every tap creates another sticker, so stickers pile up rather than replace each
			// other.
			GameObject stickerPrefab=StickersPrefabList[int.Parse(button.name)-1];
			GameObject sticker=Instantiate(stickerPrefab);
			// Parenting under the shirt makes the sticker follow it; position and scale are then
			// reset to the shirt's centre at unit size.
			sticker.transform.parent=ShirtSelected.transform;
			sticker.GetComponent<RectTransform>().localPosition=Vector3.zero;
			sticker.GetComponent<RectTransform>().localScale=Vector3.one;
			StickersList.Add(sticker);
			GetComponent<AudioSource>().Play();
		}
		else
		{
			InappStore.SetActive(true);
			HideHomebtn();
		}
	}

	/// <summary>
	/// The three scroll-view methods differ only in which view stays active, so exactly one view is
	/// visible afterwards.
	/// </summary>
	public void ShowShirtScrollView()
	{
		ShowHighLitedButton();
		Shirtsscrollview.SetActive(true);
		Patternsscrollview.SetActive(false);
		Stickersscrollview.SetActive(false);
		GetComponent<AudioSource>().Play();
	}

	public void ShowPatternsScrollView()
	{
		ShowHighLitedButton();
		Shirtsscrollview.SetActive(false);
		Patternsscrollview.SetActive(true);
		Stickersscrollview.SetActive(false);
		GetComponent<AudioSource>().Play();
	}

	public void ShowStickersScrollView()
	{
		ShowHighLitedButton();
		Shirtsscrollview.SetActive(false);
		Patternsscrollview.SetActive(false);
		Stickersscrollview.SetActive(true);
		GetComponent<AudioSource>().Play();
	}

	public void RecyleBinBtn()
	{

		// The pattern is hidden rather than cleared. Stickers are destroyed after 0.2 s, after
		// which Update prunes their null entries.
		ShowHighLitedButton();
		PatternSelected.GetComponent<Image>().enabled=false;
		foreach (GameObject item in StickersList) {
			Destroy(item,0.2f);
		}
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Ends the minigame. The home button and completion visuals appear, and the shirt returns to
	/// unit scale. In Level1 and Level4 the shirt also moves to a fixed local position, and the
	/// editing objects in Objects_toHide_List are hidden.
	/// </summary>
	public void CloseShirtGrid()
	{
		if(Application.loadedLevelName=="Level4") {
			homebtn.GetComponent<RectTransform>().anchoredPosition=new Vector2(-58,-58);
		}

		homebtn.SetActive(true);
		LevelCompleteObj.SetActive(true);
		LevelCompleteParticle.SetActive(true);
		ShirtSelected.GetComponent<RectTransform>().localScale=Vector3.one;

		if(Application.loadedLevelName=="Level1") {
			ShirtSelected.GetComponent<RectTransform>().localPosition=new Vector3(-1,-95,0);
		}
		
		if(Application.loadedLevelName=="Level4") {
			ShirtSelected.GetComponent<RectTransform>().localPosition=new Vector3(152,-113,0);
		}
		foreach (GameObject item in Objects_toHide_List) {
			item.SetActive(false);
		}

		// Only the DragSticker component is destroyed, so the stickers stay on the finished shirt.
		foreach (GameObject item in StickersList) {
			Destroy(item.GetComponent<DragSticker>(),0.2f);
		}
		FaceExpressionObj.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY,true);
		GetComponent<AudioSource>().Play();

	}


	/// <summary>
	/// The clicked button gets its pressed sprite and every other listed button gets its disabled
	/// sprite. If the clicked button is not in the list, as with the recycle button, every listed
	/// button shows its disabled sprite.
	/// </summary>
	void ShowHighLitedButton()
	{
		GameObject button=EventSystem.current.currentSelectedGameObject;
		foreach (GameObject item in btntoHighLightList) {
			if(item.name.Equals(button.name))
			{
				button.GetComponent<Image>().sprite=button.GetComponent<Button>().spriteState.pressedSprite;
			}
			else
			{
				item.GetComponent<Image>().sprite=item.GetComponent<Button>().spriteState.disabledSprite;
			}
		}
	}



	// Update is called once per frame
	void Update () {
		RemoveLocks();
		for (int i=0; i<StickersList.Count; i++) {
			GameObject item=StickersList[i];
			if(item==null)
			{
				StickersList.Remove(item);
			}
		}
	}

	void HideHomebtn()
	{
		// In Level4 the home button is moved to anchored (500,500) while the store is open;
		// CloseShirtGrid brings it back to (-58,-58).
		if(Application.loadedLevelName=="Level4") {
			homebtn.GetComponent<RectTransform>().anchoredPosition=new Vector2(500,500);
		}
	}
}
