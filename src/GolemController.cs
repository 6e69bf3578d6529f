/*
 * Drives the golem boss fight. One of three attacks plays until its timer runs out, then a
 * 0.65-second idle cooldown picks the next attack at random. Health is read from EnemyStats every
 * frame to refresh the bar and its text. When health reaches zero, the death step runs once, and
 * two seconds later the seal is moved to sealPos and shown. StartGolem sets maxHealth and enables
 * this component after the fight begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GolemController : MonoBehaviour {

	public bool Attack_1;
	float Attack_1_Timer;

	public bool Attack_down;
	float Attack_down_Timer;

	public bool Attack_up;
	float Attack_up_Timer;

	/// <summary>
	/// This flag is shared by the down and up attacks so that the swipe sound plays once per
	/// attack, since the cooldown sets only one attack at a time.
	/// </summary>
	bool sound_play;

	public bool cooldown;
	private float cooldownTimer;

	public Slider healthBar;
	public Text healthBarText;
	public float maxHealth;

	public int bonusExp;

	public AudioClip punch;
	public AudioClip swipe;
	public AudioClip deadSound;

	public bool dead;

	public GameObject seal;
	public Transform sealPos;
	float sealTimer;

	bool deadOn;

	public GameObject colliders;

	void Start () {
		healthBar.gameObject.SetActive(true);
	}

	void Update () {
		healthBar.value = GetComponent<EnemyStats>().Health;
		healthBarText.text = GetComponent<EnemyStats>().Health + "/" + maxHealth;

		if (Attack_1 && GetComponent<EnemyStats>().Health > 0) {
			GetComponent<Animator>().SetBool("Idle", false);
			GetComponent<Animator>().SetBool("Attack_1", true);
			Attack_1_Timer += Time.deltaTime;
			// Attack_1 lasts one second and plays the punch sound as it ends, then hands control
			// to the cooldown.
			if (Attack_1_Timer >= 1) {
				GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(punch);
				Attack_1_Timer = 0;
				Attack_1 = false;
				cooldown = true;
			}
		}

		if (Attack_down && GetComponent<EnemyStats>().Health > 0) {
			GetComponent<Animator>().SetBool("Idle", false);
			GetComponent<Animator>().SetBool("Attack_Down", true);
			Attack_down_Timer += Time.deltaTime;
			if (Attack_down_Timer >= 1 && sound_play == false) {
				GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(swipe);
				sound_play = true;
			}
			// The down attack plays its swipe at 1 second and ends at 1.25 seconds; the up attack
			// below ends at 1.5 seconds.
			if (Attack_down_Timer >= 1.25f) {
				Attack_down_Timer = 0;
				Attack_down = false;
				sound_play = false;
				cooldown = true;
			}
		}

		if (Attack_up && GetComponent<EnemyStats>().Health > 0) {
			GetComponent<Animator>().SetBool("Idle", false);
			GetComponent<Animator>().SetBool("Attack_Up", true);
			Attack_up_Timer += Time.deltaTime;
			if (Attack_up_Timer >= 1 && sound_play == false) {
				GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(swipe);
				sound_play = true;
			}
			if (Attack_up_Timer >= 1.5f) {
				Attack_up_Timer = 0;
				Attack_up = false;
				sound_play = false;
				cooldown = true;
			}
		}


		// The cooldown clears every attack parameter in the animator and returns the golem to
		// Idle.
		if (cooldown && dead == false && GetComponent<EnemyStats>().Health > 0) {
			GetComponent<Animator>().SetBool("Attack_1", false);
			GetComponent<Animator>().SetBool("Attack_Down", false);
			GetComponent<Animator>().SetBool("Attack_Up", false);
			GetComponent<Animator>().SetBool("Idle", true);
			cooldownTimer += Time.deltaTime;
			if (cooldownTimer >= 0.65f) {
				// The integer Random.Range excludes its upper bound, so r is 1, 2 or 3, and each
				// value maps to one attack.
				int r = Random.Range(1, 4);
				if (r == 1) {
					Attack_1 = true;
				}
				if (r == 2) {
					Attack_down = true;
				}
				if (r == 3) {
					Attack_up = true;
				}
				cooldownTimer = 0;
				cooldown = false;
			}
		}

		// deadOn keeps DEAD from running more than once, while sealTimer keeps counting so that
		// after two seconds the seal is repositioned every frame.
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

	void DEAD(){
		GetComponent<Animator>().SetBool("Attack_1", false);
		GetComponent<Animator>().SetBool("Attack_Down", false);
		GetComponent<Animator>().SetBool("Attack_Up", false);
		GetComponent<Animator>().SetBool("Idle", false);
		GetComponent<Animator>().SetBool("Dead", true);
		Attack_1 = false;
		Attack_down = false;
		Attack_up = false;
		dead = true;
		healthBar.gameObject.SetActive(false);

		// Experience is granted inside DEAD, so its single run grants bonusExp exactly once.
		GetComponent<EnemyStats>().hero.GetComponent<HeroStats>().currentExp += bonusExp;
		GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);

		// colliders is optional; when it is set, its Up animator parameter is switched on.
		if (colliders != null) {
			colliders.GetComponent<Animator>().SetBool("Up", true);
		}
	}
}
