/*
 * Runs a countdown level timer. The first trigger entry starts it, hides model and plays
 * startSound. Update counts the timer down and shows it rounded. It plays a tick once near each of
 * the last five seconds. Below 0.25 it shows the failure image, hides Control and freezes the game
 * with timeScale 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerOn : MonoBehaviour
{
    public GameObject cam;
    public bool timerOn;
    public float timer = 50f;
    public Text timerText;
    public GameObject model;
    private bool one;

    public AudioClip startSound;
    public AudioClip lastTicksSound;
    public AudioClip TimeIsOverSound;

    public Image levelFailed;
    public Image Control;
    private bool deadOne;

    private bool last_5;
    private bool last_4;
    private bool last_3;
    private bool last_2;
    private bool last_1;

    // Use this for initialization
    void Awake()
    {
        // Shows the starting value before the countdown runs, for example "50" with the default.
        timerText.text = "" + timer;
    }

    // Update is called once per frame
    void Update()
    {
        if (timerOn && timer > 0)
        {
            timer = timer - Time.deltaTime;
            // Rounded to the nearest whole second, so 4.6 shows as 5.
            timerText.text = "" + Mathf.RoundToInt(timer);
        }

        // deadOne limits this to one run, since Update keeps being called after timeScale is 0.
        if (timer < .25f && !deadOne)
        {
            levelFailed.gameObject.SetActive(true);
            Control.gameObject.SetActive(false);
            Time.timeScale = 0.0f;
            cam.GetComponent<SoundPlay>().play(lastTicksSound);
            cam.GetComponent<SoundPlay>().play(TimeIsOverSound);
            deadOne = true;
        }


        // Each flag lets its tick play once. The thresholds sit at half seconds, where the rounded
        // display steps down, for example from 6 to 5 near 5.5.
        if (timer <= 5.5f && !last_5)
        {
            cam.GetComponent<SoundPlay>().play(lastTicksSound);
            last_5 = true;
        }
        if (timer <= 4.5f && !last_4)
        {
            cam.GetComponent<SoundPlay>().play(lastTicksSound);
            last_4 = true;
        }
        if (timer <= 3.5f && !last_3)
        {
            cam.GetComponent<SoundPlay>().play(lastTicksSound);
            last_3 = true;
        }
        if (timer <= 2.5f && !last_2)
        {
            cam.GetComponent<SoundPlay>().play(lastTicksSound);
            last_2 = true;
        }
        if (timer <= 1.5f && !last_1)
        {
            cam.GetComponent<SoundPlay>().play(lastTicksSound);
            last_1 = true;
        }
    }

    /// <summary>
    /// Any collider starts the timer, not only the player; one stops later entries from replaying
    /// startSound.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!one)
        {
            timerOn = true;
            model.SetActive(false);
            cam.GetComponent<SoundPlay>().play(startSound);
            one = true;
        }
    }
}
