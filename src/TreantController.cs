/*
 * Drives the treant boss using the hero's horizontal offset. The treant faces the hero and walks
 * toward them while they are at least 10 units away; otherwise it enters a 0.5-second cooldown
 * that picks a hand hit or a foot hit at random. Each hit lasts 0.45 seconds, with its sound at
 * 0.3 seconds, after which the distance check decides the next step. At zero health, a single
 * death step notifies StartTreant, grants experience and shows the seal after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreantController : MonoBehaviour {

	public float distToHero;

	public bool walk;
	public float speed;
	private float speedEnd;

	public bool HandHit;
	public bool FootHit;
	public float hitsTimer;
	bool hitSoundPlay;
	public AudioClip hitSound;

	public bool cooldown;
	public float cooldownTimer;

	public bool dead;

	public int bonusExp;

	public AudioClip deadSound;

	public Slider healthBar;
	public Text healthBarText;
	public float maxHealth;

	public GameObject treantTrigger;

	bool deadOn;

	public GameObject seal;
	public Transform sealPos;
	float sealTimer;

	void Start () {
		healthBar.gameObject.SetActive(true);
	}
	
	void Update () {
		healthBar.value = GetComponent<EnemyStats>().Health;
		healthBarText.text = GetComponent<EnemyStats>().Health + "/" + maxHealth;


		// The offset is positive when the hero is to the right and negative when to the left; an
		// offset of exactly zero matches neither branch below, so the treant keeps its current
		// state.
		distToHero =  GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

		if (distToHero < 0 && cooldown == false && dead == false) {
			// Facing left uses no rotation and facing right flips 180 degrees about Y, so the walk
			// along -transform.right always heads toward the hero.
			transform.rotation = Quaternion.Euler (0, 0, 0);
			// At an offset of -12 the treant walks; at -8 it stops and starts a cooldown.
			if (distToHero <= -10 && cooldown == false && HandHit == false && FootHit == false) {
				walk = true;
				cooldown = false;
			}
			if (distToHero > -10 && cooldown == false && HandHit == false && FootHit == false) {
				walk = false;
				cooldown = true;
			}
		}
		if (distToHero > 0 && cooldown == false && dead == false) {
			transform.rotation = Quaternion.Euler (0, 180, 0);
			if (distToHero >= 10 && cooldown == false && HandHit == false && FootHit == false) {
				walk = true;
				cooldown = false;
			}
			if (distToHero < 10 && cooldown == false && HandHit == false && FootHit == false) {
				walk = false;
				cooldown = true;
			}
		}

		if (walk && dead == false) {
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Walk", true);
			transform.position += transform.right * -speed * Time.deltaTime;
		}
		if (cooldown && dead == false) {
			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Idle", true);
			GetComponent<Animator>().SetBool("FootHit", false);
			GetComponent<Animator>().SetBool("HandHit", false);
			cooldownTimer += Time.deltaTime;
			if (cooldownTimer >= 0.5f) {
				// The integer Random.Range excludes 3, so c is 1 or 2 with equal odds.
				int c = Random.Range (1, 3); 

				if (c == 1) {
					HandHit = true;
				}

				if (c == 2) {
					FootHit = true;
				}

				cooldownTimer = 0;
				cooldown = false;
			}
		}

		if (HandHit && dead == false) {
			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("FootHit", false);
			GetComponent<Animator> ().SetBool ("HandHit", true);

			hitsTimer += Time.deltaTime;

			// hitsTimer and hitSoundPlay are shared by both hits, since each cooldown sets only
			// one of them.
			if (hitsTimer >= 0.3f && hitSoundPlay == false) {
				GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hitSound);
				hitSoundPlay = true;
			}

			// Ending a hit leaves cooldown false, so on the next frame the distance check either
			// resumes walking or starts another cooldown.
			if (hitsTimer >= 0.45f) {
				GetComponent<Animator> ().SetBool ("HandHit", false);
				hitsTimer = 0;
				hitSoundPlay = false;
				HandHit = false;
			}
		}

		if (FootHit && dead == false) {
			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("HandHit", false);
			GetComponent<Animator> ().SetBool ("FootHit", true);

			hitsTimer += Time.deltaTime;

			if (hitsTimer >= 0.3f && hitSoundPlay == false) {
				GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hitSound);
				hitSoundPlay = true;
			}

			if (hitsTimer >= 0.45f) {
				GetComponent<Animator> ().SetBool ("FootHit", false);
				hitsTimer = 0;
				hitSoundPlay = false;
				FootHit = false;
			}
		}

		if (GetComponent<EnemyStats>().Health <= 0) {
			if (deadOn == false) {
				DEAD();
				deadOn = true;
			}
			sealTimer += Time.deltaTime;
			if (sealTimer >= 2) {
				seal.SetActive(true);
				seal.transform.position = sealPos.position;
			}
		}
	}

	void DEAD() {
		GetComponent<Animator> ().SetBool ("Walk", false);
		GetComponent<Animator> ().SetBool ("Idle", false);
		GetComponent<Animator> ().SetBool ("HandHit", false);
		GetComponent<Animator> ().SetBool ("FootHit", false);
		GetComponent<Animator> ().SetBool ("Dead", true);
		dead = true;

		// Setting this flag makes StartTreant play the colliders' end animation.
		treantTrigger.GetComponent<StartTreant>().treantDead = true;

		healthBar.gameObject.SetActive(false);

		GetComponent<EnemyStats>().hero.GetComponent<HeroStats>().currentExp += bonusExp;
		GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);

	}
}
