/*
 * Starts the ice ghost fight on the player's first entry: the ghost animator, the gates and the
 * music start at once, and IceGhostController is enabled one second later. Start sets maxHealth
 * and the bar's maximum from the ghost's starting health.
 */
using UnityEngine;

public class StartIceGhost : MonoBehaviour {

	public GameObject ghost;

	bool ent;
	bool controllerTimerON;
	float controllerTimer;

	public GameObject music;

	public GameObject gates;

	void Start () {
		ghost.GetComponent<IceGhostController>().maxHealth = ghost.GetComponent<EnemyStats>().Health;
		ghost.GetComponent<IceGhostController>().healthBar.maxValue = ghost.GetComponent<IceGhostController>().maxHealth;
	}
	
	void Update () {
		if (controllerTimerON) {
			controllerTimer += Time.deltaTime;
			if (controllerTimer >= 1) {
				ghost.GetComponent<IceGhostController>().enabled = true;
				controllerTimerON = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player" && ent == false) {

			ghost.GetComponent<Animator>().enabled = true;
			controllerTimerON = true;

			gates.GetComponent<Animator>().enabled = true;

			music.GetComponent<AudioSource>().enabled = true;

			ent = true;
		}
	}
}
