/*
 * Switches on a delayed animator and spawns a water splash each time an enemy enters this trigger,
 * with a splash sound only when the hero is close enough.
 */
using UnityEngine;

public class CrocodileWaterSplashes : MonoBehaviour {

	public GameObject animator;
	public float startAnim;
	float animTimer;

	public GameObject Crocodile;
	public GameObject Splash;

	public GameObject hero;
	public AudioClip splashSound;

	float dist;
	public float needDistanceToSound;

	float startSound;

	void Update () {
		startSound += Time.deltaTime;
		animTimer += Time.deltaTime;
		// The animator is switched on once startAnim seconds have passed, and is then set enabled
		// again every frame after that.
		if (animTimer >= startAnim) {
			animator.GetComponent<Animator>().enabled = true;
		}

		dist = Vector3.Distance(transform.position, hero.transform.position);
	}

	void OnTriggerEnter2D (Collider2D trig) {
		if (trig.tag == "Enemy") {
			GameObject splash = Instantiate (Splash, Crocodile.transform.position, Quaternion.identity);
			// The splash keeps the crocodile's x position but sits 2 units above this object's y.
			splash.transform.position = new Vector2(splash.transform.position.x, transform.position.y + 2f);
			// dist is the value computed in the last Update, and the 0.5-second startSound wait
			// keeps splashes silent during the first half second.
			if (dist <= needDistanceToSound && startSound >= 0.5f) {
				hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(splashSound);
			}
		}
	}
}
