/*
 * Puts a timed prologue before the first entry into adventure mode. The first call to adventure
 * shows the start image; after 4 seconds it hides the type chooser and shows the background, and
 * at 5.5 seconds it shows the dialog. endDialog shows the end image and restarts the timer, and
 * 0.75 seconds later the level map appears, the background hides, and this component turns itself
 * off. Later calls go straight to the map because the prologue key is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class prologue : MonoBehaviour {

    public Image levelMap;
    public Image choceType;
    public Image start;
    public Image end;
    public Image dialog;
    public GameObject prologBackground;
    float timer;
    bool dialogue;
    bool dialogueEnd;

    private void Start()
    {
    }

    private void Update()
    {
        if (dialogue)
        {
            timer += Time.deltaTime;
            if (timer >= 4)
            {
                choceType.gameObject.SetActive(false);
                prologBackground.SetActive(true);
            }
            if(timer >= 5.5f)
            {
                dialog.gameObject.SetActive(true);
            }
        }
        if (dialogueEnd)
        {
            timer += Time.deltaTime;
            if (timer >= 0.75)
            {
                levelMap.gameObject.SetActive(true);
                this.GetComponent<prologue>().enabled = false;
                prologBackground.SetActive(false);
            }
        }
    }

    public void adventure()
    {
        if (PlayerPrefs.HasKey("prologue"))
        {
            levelMap.gameObject.SetActive(true);
        }
        if (!PlayerPrefs.HasKey("prologue"))
        {
            start.gameObject.SetActive(true);
            dialogue = true;
            PlayerPrefs.SetInt("prologue", 1);
        }
    }

    public void endDialog()
    {
        end.gameObject.SetActive(true);
        dialogue = false;
        timer = 0;
        dialogueEnd = true;
    }
}
