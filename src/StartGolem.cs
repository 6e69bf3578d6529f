/*
 * Starts the golem fight when the player first enters: it opens the optional gates and starts the
 * golem animator and the music, then enables GolemController one second later. Start copies the
 * golem's starting health into maxHealth and the bar's maximum, so the bar begins full.
 */
using UnityEngine;

public class StartGolem : MonoBehaviour {

	public GameObject golem;

	bool ent;
	bool controllerTimerON;
	float controllerTimer;

	public GameObject music;

	public GameObject gates;

	void Start () {
		golem.GetComponent<GolemController>().maxHealth = golem.GetComponent<EnemyStats>().Health;
		golem.GetComponent<GolemController>().healthBar.maxValue = golem.GetComponent<GolemController>().maxHealth;
	}
	
	void Update () {
		if (controllerTimerON) {
			controllerTimer += Time.deltaTime;
			if (controllerTimer >= 1) {
				golem.GetComponent<GolemController>().enabled = true;
				controllerTimerON = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player" && ent == false) {

			if (gates != null) {
				gates.GetComponent<Animator>().enabled = true;
			}

			golem.GetComponent<Animator>().enabled = true;
			controllerTimerON = true;

			music.GetComponent<AudioSource>().enabled = true;

			ent = true;
		}
	}
}
