/*
 * Starts the boss fight the first time the player enters this trigger. It turns on the demon's
 * Animator, the music and any gates at once, then enables FireDemonController one second later.
 * Start sets the health bar's maximum to the demon's starting EnemyStats health.
 */
using UnityEngine;

public class StartFireDemon : MonoBehaviour {

	public GameObject demon;
	bool ent;
	bool controllerTimerON;
	float controllerTimer;
	public GameObject music;
	public GameObject gates;

	// Use this for initialization
	void Start () {
		demon.GetComponent<FireDemonController>().maxHealth = demon.GetComponent<EnemyStats>().Health;
		demon.GetComponent<FireDemonController>().healthBar.maxValue = demon.GetComponent<FireDemonController>().maxHealth;
	}
	
	// Update is called once per frame
	void Update () {
		if (controllerTimerON == true) {
			controllerTimer += Time.deltaTime;
			if (controllerTimer >= 1) {
				demon.GetComponent<FireDemonController> ().enabled = true;
				controllerTimerON = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Player") {
			// ent makes the activation happen on the first entry only.
			if (ent == false) {
				demon.GetComponent<Animator> ().enabled = true;
				controllerTimerON = true;
				music.GetComponent<AudioSource> ().enabled = true;
				if (gates != null) {
					gates.GetComponent<Animator> ().enabled = true;
				}
				ent = true;
			}

		}
	}
		
}
