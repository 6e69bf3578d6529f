/*
 * Starts the treant fight on the player's first entry by starting its animator and the music and
 * showing the colliders. It then plays the colliders sound after 0.5 seconds and enables
 * TreantController after 1.5 seconds. Start copies the treant's starting health into maxHealth and
 * the bar's maximum. Once TreantController sets treantDead, the colliders animator gets end set
 * every frame.
 */
using UnityEngine;

public class StartTreant : MonoBehaviour {

	public GameObject treant;

	bool sound;
	bool contEnabled;
	float timer;
	float timer_2;

	public GameObject colliders;
	public AudioClip collidersSound;

	bool ent;

	public bool treantDead;

	public GameObject music;

	void Start () {
		treant.GetComponent<TreantController>().maxHealth = treant.GetComponent<EnemyStats>().Health;
		treant.GetComponent<TreantController>().healthBar.maxValue = treant.GetComponent<TreantController>().maxHealth;
	}
	
	void Update () {
		if (sound) {
			timer += Time.deltaTime;
			if (timer >= 0.5f) {
				treant.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(collidersSound);
				sound = false;
			}
		}
		if (contEnabled) {
			timer_2 += Time.deltaTime;
			if (timer_2 >= 1.5f) {
				treant.GetComponent<TreantController>().enabled = true;
				contEnabled = false;
			}
		}

		if (treantDead) {
			colliders.GetComponent<Animator> ().SetBool ("end", true);
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player" && ent == false) {
			treant.GetComponent<Animator> ().enabled = true;
			colliders.SetActive (true);
			sound = true;
			contEnabled = true;
			music.GetComponent<AudioSource>().enabled = true;

			ent = true;
		}
	}
}
