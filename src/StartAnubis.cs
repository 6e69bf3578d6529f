/*
 * Starts the boss fight on the first Player trigger entry: enables the boss animator, the music
 * and the optional colliders animator. One second later it enables AnubisController so its Update
 * logic begins.
 */
using UnityEngine;

public class StartAnubis : MonoBehaviour {

	public GameObject Anubis;
	bool ent;
	bool controllerTimerON;
	float controllerTimer;
	public GameObject music; 
	public GameObject colliders;

	void Start () {
		// The boss's health at scene start becomes the maximum for the bar text and slider.
		Anubis.GetComponent<AnubisController>().maxHealth = Anubis.GetComponent<EnemyStats>().Health;
		Anubis.GetComponent<AnubisController>().healthBar.maxValue = Anubis.GetComponent<AnubisController>().maxHealth;
	}
	
	void Update () {
		if (controllerTimerON == true) {
			controllerTimer += Time.deltaTime;

			if (controllerTimer >= 1f) {
				Anubis.GetComponent<AnubisController> ().enabled = true;
				controllerTimerON = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player" && ent==false) { 
			Anubis.GetComponent<Animator> ().enabled = true;
			controllerTimerON = true;
			music.GetComponent<AudioSource> ().enabled = true;
			if (colliders != null) {
				colliders.GetComponent<Animator> ().enabled = true;
			}
			ent = true;
		}
	}
}
