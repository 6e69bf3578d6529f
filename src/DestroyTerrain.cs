/*
 * A platform that crumbles on a timer. A "groundCheck" collider touching it starts the timer.
 * After TimeDestroy seconds the Animator switches to destroy and a sound plays. A quarter second
 * later the hero's OnGround flag is cleared. After TimeRespawn more seconds the animator switches
 * back and every flag resets, so the next contact starts a new cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyTerrain : MonoBehaviour {

    public GameObject hero;

    public float TimeDestroy;
    private float timer;

    private bool destr;

    public float TimeRespawn;
    private bool respawn;

    public AudioClip destroySound;

    private bool n;

    void Start()
    {
        
    }

    void Update()
    {

        if (destr) {

            timer += Time.deltaTime;

            if (timer >= TimeDestroy && !respawn) {

                GetComponent<Animator>().SetBool("respawn", false);
                GetComponent<Animator>().SetBool("destroy", true);
              
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(destroySound);
                // The timer restarts here, so TimeRespawn counts from the destruction and not from
                // first contact. For example, TimeDestroy 1 and TimeRespawn 3 bring the platform
                // back 4 s after contact.
                timer = 0;
                respawn = true;

            }

            if (respawn && !n && timer >= 0.25f) {

                hero.GetComponent<HeroController>().OnGround = false;
                // n limits the OnGround reset to once per cycle instead of every frame until
                // respawn.
                n = true;

            }

            if (respawn && timer >= TimeRespawn)
            {

                GetComponent<Animator>().SetBool("destroy", false);
                GetComponent<Animator>().SetBool("respawn", true);

                timer = 0;

                destr = false;
                respawn = false;
                n = false;

            }

        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "groundCheck" && !destr) {

            destr = true;

        }

    }

}
