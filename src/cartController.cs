/*
 * Drives a cart with a constant forward force in FixedUpdate. It jumps on W or Jump() and crouches
 * through down/downUp, which resize its collider. OnGround comes from cartGroundCheck. Start slows
 * the game to 0.7. Hitting a Wall or TNT runs the death flow once, and Box triggers are broken on
 * contact.
 */
using UnityEngine;
using UnityEngine.UI;

public class cartController : MonoBehaviour {

    public float speed;
    public float jump;
    public bool OnGround;

    public GameObject mainHero;
    public GameObject hero;

    public GameObject cam;
    public Transform RightEnd;

    private float range;

    public AudioClip jumpSound;
    public AudioClip deadSound;

    private bool deadOne;

    void Start()
    {

        Time.timeScale = 0.7f;

    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.W) && OnGround) {

            Jump();

        }

        // range is negative while the cart is left of RightEnd. The camera follows only while the
        // cart is more than 45 units short of it. For example, cart x 10 with end x 60 gives -50
        // and the camera tracks; at x 20 (-40) the camera stops where it is.
        range = transform.position.x - RightEnd.transform.position.x;

        if (range < -45) {

            cam.transform.position = new Vector3(transform.position.x, transform.position.y, -58);

        }

    }

	void FixedUpdate ()
    {

        GetComponent<Rigidbody2D>().AddForce(transform.right * speed);

    }

    public void Jump() {

        if (OnGround) {

            // The whole velocity is replaced, so horizontal speed drops to 0 at the jump and the
            // forward force rebuilds it.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, jump);
            cam.GetComponent<SoundPlay>().play(jumpSound);

        }

    }

    public void down() {

        // Height shrinks from 9 to 5 and offset y drops from 2 to 0. The box's top falls from 6.5
        // to 2.5 while its bottom stays at -2.5 in both shapes.
        GetComponent<BoxCollider2D>().offset = new Vector2(2.5f, 0);
        GetComponent<BoxCollider2D>().size = new Vector2(7, 5);

        hero.GetComponent<Animator>().SetBool("down", true);

    }

    public void downUp()
    {

        GetComponent<BoxCollider2D>().offset = new Vector2(2.5f, 2);
        GetComponent<BoxCollider2D>().size = new Vector2(7, 9);

        hero.GetComponent<Animator>().SetBool("down", false);

    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if ((col.tag == "Wall" || col.tag == "TNT") && !deadOne) {

            mainHero.GetComponent<HeroController>().timerDead = 0.5f;

            // Losses are counted per level under "<level>_loses". The first two show levelFailed;
            // from the third on (stored value 3 or more), levelFailedSkip is shown instead.
            mainHero.GetComponent<HeroController>().loses += 1;
            PlayerPrefs.SetInt(mainHero.GetComponent<HeroController>().levelNumber + "_loses", mainHero.GetComponent<HeroController>().loses);


            if (PlayerPrefs.GetInt(mainHero.GetComponent<HeroController>().levelNumber + "_loses") < 3)
            {

                mainHero.GetComponent<HeroController>().levelFailed.gameObject.SetActive(true);

            }
            else
            {
                mainHero.GetComponent<HeroController>().levelFailedSkip.gameObject.SetActive(true);
            }

            mainHero.GetComponent<HeroController>().Control.gameObject.SetActive(false);

            // Time stays frozen until a LevelComplete loader resets it. deadOne keeps further
            // collisions from repeating this flow.
            Time.timeScale = 0;

            cam.GetComponent<SoundPlay>().play(deadSound);

            deadOne = true;

        }

        if (col.tag == "Box") {

            col.GetComponent<boxDestr>().destr();

        }

    }

}
