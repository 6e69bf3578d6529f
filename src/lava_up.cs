/*
 * Steps a lava Animator through stages as the player crosses triggers. Stage 1 enables the
 * Animator, and later stages set bools 2, 3 and 4, each clearing the one before. Each trigger
 * destroys itself after use.
 */
using UnityEngine;

public class lava_up : MonoBehaviour
{

    public GameObject lava;
    public bool trigger_1;
    public bool trigger_2;
    public bool trigger_3;
    public bool trigger_4;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && trigger_1)
        {
            lava.GetComponent<Animator>().enabled = true;
            // Destroy takes effect at the end of the frame, so any other matching checks in this
            // call still run.
            Destroy(gameObject);
        }

        if (col.tag == "Player" && trigger_2)
        {
            lava.GetComponent<Animator>().SetBool("2", true);
            Destroy(gameObject);
        }

        if (col.tag == "Player" && trigger_3)
        {
            lava.GetComponent<Animator>().SetBool("2", false);
            lava.GetComponent<Animator>().SetBool("3", true);
            Destroy(gameObject);
        }

        if (col.tag == "Player" && trigger_4)
        {
            lava.GetComponent<Animator>().SetBool("3", false);
            lava.GetComponent<Animator>().SetBool("4", true);
            Destroy(gameObject);
        }
    }
}
