/*
 * Keeps the hero's OnGround flag set while touching colliders tagged Ground, Spikes or BoxGround,
 * and OnBoxGround for BoxGround alone.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour {

    public GameObject Hero;

    void OnCollisionStay2D(Collision2D colEnt)
    {
        if (colEnt.collider.tag == "Ground" || colEnt.collider.tag == "Spikes" || colEnt.collider.tag == "BoxGround")
        {
            Hero.GetComponent<HeroController>().OnGround = true;
        }
        if (colEnt.collider.tag == "BoxGround")
        {
            Hero.GetComponent<HeroController>().OnBoxGround = true;
        }
    }
    void OnCollisionExit2D(Collision2D colExit)
    {
        // Leaving one such collider clears the flag even if another still touches;
        // OnCollisionStay2D sets it again on the next physics step.
        if (colExit.collider.tag == "Ground" || colExit.collider.tag == "Spikes" || colExit.collider.tag == "BoxGround")
        {
            Hero.GetComponent<HeroController>().OnGround = false;
        }
        if (colExit.collider.tag == "BoxGround")
        {
            Hero.GetComponent<HeroController>().OnBoxGround = false;
        }
    }
}
