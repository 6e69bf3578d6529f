/*
 * Handles a falling ceiling spike that hits either the player or the ground. A hit on the player,
 * when the hero is not already hurt, not cooling down, not dashing and not dead, subtracts damage,
 * spawns a floating damage number and marks the hero as hurt. Ground contact, whether by trigger
 * or by collision, spawns the break effect, plays the break sound and destroys the linked trigger
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CeilingSpikes : MonoBehaviour {

	public GameObject hero;
	public float damage;
	public GameObject spikeDestroy;
	public AudioClip soundDestroy;

	public GameObject ceilingTrigger;

	void OnTriggerEnter2D (Collider2D col) {
		// All four hero flags must be false for damage to apply, so a dashing hero passes through
		// without harm.
		if (col.tag == "Player" && col.GetComponent<HeroController>().DamageTaken == false && col.GetComponent<HeroController>().DamageTakenCooldown == false && col.GetComponent<HeroMagic>().dash == false && col.GetComponent<HeroController>().Dead == false) {

			hero.GetComponent<HeroStats>().health -= damage;

			// The damage text is created at the text spawn point under that point's parent, so it
			// joins the same UI hierarchy; with a damage of 10 it reads "-10".
			Text TEXT = Instantiate (hero.GetComponent<HeroController>().text, hero.GetComponent<HeroController>().textSpawn.transform.position, Quaternion.identity, hero.GetComponent<HeroController>().textSpawn.transform.parent);
			TEXT.text = "-" + damage;

			Instantiate (spikeDestroy, transform.position, transform.rotation);
			hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
			hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageTakenSound);
			hero.GetComponent<HeroController>().DamageTaken = true;
			Destroy (ceilingTrigger);
		}
		if (col.tag == "Ground") {
			Instantiate (spikeDestroy, transform.position, transform.rotation);
			hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
			Destroy (ceilingTrigger);
		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		if (col.collider.tag == "Ground") {
			Instantiate (spikeDestroy, transform.position, transform.rotation);
			hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
			Destroy (ceilingTrigger);
		}
	}
}
