/*
 * Resolves what a hero-fired projectile does when its trigger touches something: it can break a
 * box, damage an enemy through its main collider or a part collider, shatter on ground or walls,
 * or cancel an enemy missile. Each of these hits spawns the fireballDestroy effect, plays
 * destroySound through the hero camera's SoundPlay and destroys the projectile. Damage amounts and
 * the sound player are both reached through hero, so that field must be set right after spawning,
 * as Fairy does for its stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fireball : MonoBehaviour {
	public GameObject hero;
	public GameObject fireballDestroy;
	public AudioClip destroySound;
	/// <summary>
	/// Selects which HeroMagic damage value a hit subtracts, fireballDamage or FairyStarDamage, and
	/// whether ground and walls stop the projectile.
	/// </summary>
	public enum MissleType { Fireball, FairyStar }
	public MissleType type = MissleType.Fireball;

	void Update () {
	}

	void OnTriggerEnter2D(Collider2D col) {
		//Коробки

		if (col.tag == "Box") {
			col.GetComponent<boxDestr> ().destr ();
			Instantiate (fireballDestroy, transform.position, Quaternion.identity);
			hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (destroySound);
			Destroy (gameObject);
		}

		//Враги

		if (col.tag == "Enemy" && !col.GetComponent<enemyDamageTaken>().damageTaken) {
			//Фаербол
			if (type == MissleType.Fireball) {
				//Первый (основной) коллайдер врага
				col.GetComponent<EnemyStats> ().Health -= hero.GetComponent<HeroMagic> ().fireballDamage;
				// The floating damage number is spawned at the enemy's textSpawn position and
				// parented to textSpawn's parent, and shows the amount just subtracted, e.g. a
				// fireballDamage of 10 gives "-10".
				Text damgeText = Instantiate (col.GetComponent<EnemyStats> ().text, col.GetComponent<EnemyStats> ().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyStats> ().textSpawn.transform.parent);
				damgeText.text = "-" + hero.GetComponent<HeroMagic> ().fireballDamage;
			}

			//Звездочка (магия феи)
			if (type == MissleType.FairyStar) {
				//Первый (основной) коллайдер врага
				col.GetComponent<EnemyStats> ().Health -= hero.GetComponent<HeroMagic> ().FairyStarDamage;
				Text damgeText = Instantiate (col.GetComponent<EnemyStats> ().text, col.GetComponent<EnemyStats> ().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyStats> ().textSpawn.transform.parent);
				damgeText.text = "-" + hero.GetComponent<HeroMagic> ().FairyStarDamage;
			}

			// Reached for either missile type once the enemy could take damage, so the projectile
			// is spent on the first enemy it hits.
			Instantiate (fireballDestroy, transform.position, Quaternion.identity);
			hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (destroySound);
			Destroy (gameObject);
		}

		// Part colliders carry no stats of their own; EnemyParts.enemy leads back to the owning
		// enemy, whose damageTaken flag and EnemyStats are used exactly as for the main collider.
		if (col.tag == "EnemyPart" && !col.GetComponent<EnemyParts>().enemy.GetComponent<enemyDamageTaken>().damageTaken) {
			//Фаербол
			if (type == MissleType.Fireball) {
				//Какой-либо частичный (дополнительный) коллайдер врага
				col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().Health -= hero.GetComponent<HeroMagic> ().fireballDamage;
				Text damgeText = Instantiate (col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().text, col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().textSpawn.transform.parent);
				damgeText.text = "-" + hero.GetComponent<HeroMagic> ().fireballDamage;
			}

			//Звездочка (магия феи)
			if (type == MissleType.FairyStar) {
				//Какой-либо частичный (дополнительный) коллайдер врага
				col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().Health -= hero.GetComponent<HeroMagic> ().FairyStarDamage;
				Text damgeText = Instantiate (col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().text, col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyParts> ().enemy.GetComponent<EnemyStats> ().textSpawn.transform.parent);
				damgeText.text = "-" + hero.GetComponent<HeroMagic> ().FairyStarDamage;
			}

			Instantiate (fireballDestroy, transform.position, Quaternion.identity);
			hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (destroySound);
			Destroy (gameObject);
		}

		//Столкновение фаербола с поверхностью
		if (type == MissleType.Fireball) {
			// Only the Fireball type breaks on Ground or Wall; a FairyStar keeps flying through
			// terrain.
			if (col.tag == "Ground" || col.tag == "Wall") {
				Instantiate (fireballDestroy, transform.position, Quaternion.identity);
				hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (destroySound);
				Destroy (gameObject);
			}
		}
		//Столкновение с ракетами противника
		if (col.tag == "Missle") {
			// Both projectiles are removed, the enemy missile through its own destr and this one
			// below.
			col.GetComponent<EnemyMissle> ().destr ();
			Instantiate (fireballDestroy, transform.position, Quaternion.identity);
			hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (destroySound);
			Destroy (gameObject);
		}
	}
}
