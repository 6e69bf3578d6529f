/*
 * Applies the Flash spell to whatever enters the lightning's trigger, but only while
 * HeroMagic.flash is set on the hero: enemies lose flashDamage once, with a floating number and a
 * sound, and boxes and enemy missiles are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashLightning : MonoBehaviour {
	public GameObject hero;
	public AudioClip damageSound;

	void OnTriggerEnter2D(Collider2D col) {
		//Если магия "Вспышка" при кастовании
		if (hero.GetComponent<HeroMagic> ().flash) {
			//Если враг может получить урон
			if (col.tag == "Enemy" && !col.GetComponent<enemyDamageTaken> ().flash) {
				//Основной (первый) коллайдер врага
				col.GetComponent<EnemyStats> ().Health -= hero.GetComponent<HeroMagic> ().flashDamage;
				hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (damageSound);
				Text damgeText = Instantiate (col.GetComponent<EnemyStats> ().text, col.GetComponent<EnemyStats> ().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyStats> ().textSpawn.transform.parent);
				damgeText.text = "-" + hero.GetComponent<HeroMagic> ().flashDamage;
				// Marking the enemy keeps this cast from hitting it again, so an enemy that
				// re-enters or also touches through a part collider loses flashDamage only once
				// while the flag stays true.
				col.GetComponent<enemyDamageTaken> ().flash = true;
			}

			//Если враг может получить урон
			if (col.tag == "EnemyPart" && !col.GetComponent<EnemyParts>().enemy.GetComponent<enemyDamageTaken>().flash) {
				//Доп. (не первый) коллайдер врага
				col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().Health -= hero.GetComponent<HeroMagic> ().flashDamage;
				hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (damageSound);
				Text damgeText = Instantiate (col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().text, col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().textSpawn.transform.parent);
				damgeText.text = "-" + hero.GetComponent<HeroMagic> ().flashDamage;
				// The mark is set on the owning enemy rather than on the part, so the main
				// collider and every part collider share one flag.
				col.GetComponent<EnemyParts> ().enemy.GetComponent<enemyDamageTaken> ().flash = true;
			}

			//Коробки

			if (col.tag == "Box") {
				// Boxes and missiles have no such guard; each entry while flash is set calls destr
				// again.
				col.GetComponent<boxDestr> ().destr ();
				hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (damageSound);
			}

			//Столкновение с ракетами противника
			if (col.tag == "Missle") {
				col.GetComponent<EnemyMissle> ().destr ();
				hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (damageSound);
			}
		}
	}
}
