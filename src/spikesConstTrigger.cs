/*
 * The Animator's "idle" bool is false while the player stays in the trigger and true again once
 * they leave, so the spikes leave idle only during contact.
 */
using UnityEngine;

public class spikesConstTrigger : MonoBehaviour {

    void Update()
    {
    }

    void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "Player") {

            GetComponent<Animator>().SetBool("idle", false);

        }

    }

    void OnTriggerExit2D(Collider2D col)
    {

        if (col.tag == "Player")
        {

            GetComponent<Animator>().SetBool("idle", true);

        }

    }

}
