/*
 * When the player touches this trigger, the ball's Animator is enabled and a rolling sound repeats
 * every 0.27 seconds. Once destroyBool becomes true, the destroy sound plays once and the rolling
 * sound stops for good, because destroyOne is never cleared.
 */
using UnityEngine;

public class lvl8Ball : MonoBehaviour
{

    public GameObject ball;
    public GameObject cam;
    public AudioClip destroy;
    public bool destroyBool;
    private bool destroyOne;

    public AudioClip bolling;
    private bool bollingBool;
    private float bollingTimer;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (destroyBool && !destroyOne)
        {
            cam.GetComponent<SoundPlay>().play(destroy);
            destroyOne = true;
            bollingBool = false;
        }

        if (bollingBool && !destroyOne)
        {
            bollingTimer += Time.deltaTime;
            // The timer is reset to 0 rather than reduced by 0.27, so time beyond 0.27 is dropped;
            // at 0.3 the next sound waits a full 0.27 again.
            if (bollingTimer >= 0.27f)
            {
                cam.GetComponent<SoundPlay>().play(bolling);
                bollingTimer = 0;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ball.GetComponent<Animator>().enabled = true;
            bollingBool = true;
        }
    }
}
