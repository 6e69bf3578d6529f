/*
 * Plays a footstep sound whenever this trigger touches the ground while the treant is walking.
 */
using UnityEngine;

public class TreantSteps : MonoBehaviour {

	public GameObject treant;
	public GameObject hero;
	public AudioClip step;

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Ground" && treant.GetComponent<TreantController>().walk) {
			hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(step);
		}
	}
}
