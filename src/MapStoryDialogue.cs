using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the story panel and picks its sprite from the first character of the clicked button's
/// name.
/// </summary>
public class MapStoryDialogue : MonoBehaviour
{
    #region MapScenetorydiaologe
    public GameObject story, storybg;
    public List<Sprite> storiessprtList;

    public void ShowStoryDiglogue()
    {
        story.SetActive(true);
        GameObject currentselected = EventSystem.current.currentSelectedGameObject;
        string levelname = currentselected.name;
        print(levelname[0]);
        // Only the first character is parsed, so a name like "10..." reads as 1, which is then
        // mapped to 10. The index is the number minus 6: "6..." picks sprite 0 and "10..." picks
        // sprite 4. Names must therefore start with 6 to 9 or with 1.
        int levelnumbee = int.Parse(char.ToString(levelname[0]));
        if (levelnumbee == 1)
            levelnumbee = 10;
        storybg.GetComponent<Image>().sprite = storiessprtList[levelnumbee - 6];
    }
    public void CloseStoryDilague()
    {
        story.SetActive(false);
    }
    #endregion
}
