using UnityEngine;

/// <summary>
/// Companion that follows the hero and shoots stars at the current target in its trigger radius.
/// </summary>
public class Fairy : MonoBehaviour {
	public GameObject hero, fairy, star;
	public Transform starsSpawn;
	public GameObject enemy;
	public Transform enemyTrans;
	public AudioClip starCast;

	float AttackTimer;

	void Start () {
		
	}

	void Update () {
		//Префаб феи строго следует позиции игрока
		transform.position = hero.transform.position;

		//Если враг, по которому нацелен игрок, определен
		if (enemy != null) {
			//Таймер атаки феи
			AttackTimer += Time.deltaTime;
			// Fires only when the timer reaches the hero's AttackPereodic, and never at a target
			// flagged NoTarget.
			if (AttackTimer >= hero.GetComponent<HeroMagic> ().AttackPereodic && !enemy.GetComponent<EnemyStats> ().NoTarget) {
				//Атаковать
				fairy.GetComponent<Animator> ().SetBool ("Idle", false);
				fairy.GetComponent<Animator> ().SetBool ("Attack", true);
				GameObject star2 = Instantiate (star, starsSpawn.position, Quaternion.identity);
				hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (starCast);
				// The star needs the hero to read FairyStarDamage and to find the sound camera.
				star2.GetComponent<Fireball> ().hero = hero;
				star2.transform.LookAt (enemyTrans);
				AttackTimer = 0;
			}
			//Если враг погиб, феи нацеливается на ближайший
			if (enemy.GetComponent<EnemyStats> ().Health <= 0)
				enemy = null;
		}
		//Если врагов не осталось, фея не атакует
		if (enemy == null) {
			enemyTrans = null;
			fairy.GetComponent<Animator> ().SetBool ("Attack", false);
			fairy.GetComponent<Animator> ().SetBool ("Idle", true);
		}
	}

	void OnTriggerStay2D(Collider2D col) {
		//Определение нахождения врагов в радиусе действия феи
		if (col.tag == "Enemy" && !col.GetComponent<EnemyStats>().NoTarget) {
			enemy = col.gameObject;
			enemyTrans = col.transform;
		}
		if (col.tag == "EnemyPart" && !col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().NoTarget) {
			enemy = col.GetComponent<EnemyParts>().enemy;
			enemyTrans = col.GetComponent<EnemyParts>().enemy.transform;
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		//Если враг покинул радиус действия феи, то она перестает атаковать
		if (col.tag == "Enemy" || col.tag == "EnemyPart") {
			enemy = null;
			enemyTrans = null;
			fairy.GetComponent<Animator> ().SetBool ("Attack", false);
			fairy.GetComponent<Animator> ().SetBool ("Idle", true);
		}
	}
}
