/*
 * Plays the step clip through the hero's camera each time this trigger enters a collider tagged
 * Ground.
 */
using UnityEngine;

public class heroSteps : MonoBehaviour {

    public GameObject hero;
    public AudioClip step;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Ground")
        {
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(step);
        }
    }

}
