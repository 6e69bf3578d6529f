/*
 * Acts as the cart's ground sensor. While it touches any collider, OnTriggerStay sets the cart's
 * OnGround each physics step, and exit clears it. The looping AudioSource is enabled only while
 * grounded, with "gameSound" at 1, and with time not paused. Update turns it off whenever sound is
 * disabled or time is frozen.
 */
using UnityEngine;

public class cartGroundCheck : MonoBehaviour {

    public GameObject cart;

    public AudioClip rolling;

    private float rollingTimer = 0.9f;

    void Update() {

        if (PlayerPrefs.GetInt("gameSound") == 0 && Time.timeScale != 0.0f) {

            GetComponent<AudioSource>().enabled = false;

        }

        // Pausing sets timeScale to 0 without a trigger exit, so this check is what silences the
        // rolling sound during a pause.
        if (Time.timeScale == 0) {

            GetComponent<AudioSource>().enabled = false;

        }

        rollingTimer += Time.deltaTime;

        if (rollingTimer >= 0.9f) {

            rollingTimer = 0;
           
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {

        rollingTimer = 0.9f;

    }

    void OnTriggerStay2D(Collider2D col)
    {

        // No tag is checked, so any overlapping collider counts as ground.
        cart.GetComponent<cartController>().OnGround = true;

        if (PlayerPrefs.GetInt("gameSound") == 1 && Time.timeScale != 0.0f) {

            GetComponent<AudioSource>().enabled = true;

        }

    }

    void OnTriggerExit2D(Collider2D col)
    {

        cart.GetComponent<cartController>().OnGround = false;
        GetComponent<AudioSource>().enabled = false;

    }

}
