/*
 * Bobs this object up and back at random intervals. When the object is the rate button, a click
 * opens a native rating dialog. Choosing YES saves a rated flag and opens the store listing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UrlScript : MonoBehaviour
{


    void OnMouseDown()
    {
        if (gameObject.name == "ratebtn")
        {
            GetComponent<AudioSource>().Play();
            string title = "Kids Dentist";
            string message = "If you enjoy using " + title + " would you mind taking a moment to rate it? It would not take more than a minute.\n\nThanks for your support!";
            string yes = "RATE";
            string no = "REMIND ME LATER";

            MobileNativeDialog dialog = new MobileNativeDialog(title, message, yes, no);
            // The choice arrives later through OnDialogClose.
            dialog.OnComplete += OnDialogClose;

        }
    }


    // Use this for initialization
    void Start()
    {
        // Random.Range with integers excludes the upper bound, so the first bob comes after 3, 4
        // or 5 seconds.
        int duration = UnityEngine.Random.Range(3, 6);
        Invoke("movenotebookrandomly", duration);
    }




    void movenotebookrandomly()
    {
        Sequence sequence = DOTween.Sequence();
        Vector3 initialposition = transform.position;

        // Rises 0.1 units in 0.25 s, then returns in 0.25 s; z is set to 0 at both ends.
        sequence.Append(transform.DOMove(new Vector3(initialposition.x, initialposition.y + 0.1f, 0), 0.25f)).SetEase(Ease.Linear)
        .Append(transform.DOMove(new Vector3(initialposition.x, initialposition.y, 0), .25f)).SetEase(Ease.Linear);
        int duration = UnityEngine.Random.Range(3, 6);
        // Rescheduling itself keeps the bob repeating for as long as the object lives.
        Invoke("movenotebookrandomly", duration);
    }

    private void OnDialogClose(MNDialogResult result)
    {
        //parsing result
        switch (result)
        {
            case MNDialogResult.YES:

                PlayerPrefs.SetString("RatedkidDentist", "yes");
                // Save writes the flag to disk before the store page opens.
                PlayerPrefs.Save();

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.app");
                Debug.Log("rate clicked");
                break;

            case MNDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }

        Debug.Log("OnDialogClose called ()................ ");
    }

}
