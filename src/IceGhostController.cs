/*
 * Runs the ice ghost boss. While alive, the ghost follows the animated eight transform every frame
 * and cycles through three skills, separated by a 1.25-second idle cooldown. The first skill aims
 * two ice shards at the hero and fires a missile from each in turn. The second is a 3.5-second
 * animation, and the third creates a spike spawner once and then waits four seconds. Health drives
 * the bar, and at zero a single death step runs, followed by the seal appearing after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class IceGhostController : MonoBehaviour {

	/// <summary>
	/// The animator on eight is enabled in Start, and its moving transform carries the ghost along
	/// with it.
	/// </summary>
	public Transform eight;

	public bool skill_1;
	float skill_1_Timer;

	public GameObject ice_1;
	public GameObject ice_2;
	public GameObject ice_Missle;
	bool ice_1_inst;
	bool ice_2_inst;

	public bool skill_2;
	float skill_2_Timer;

	public bool skill_3;
	float skill_3_Timer;
	public GameObject spikes;
	public Transform spikesSpawn;
	bool isSpawn;

	public bool cooldown;
	private float cooldownTimer;

	public Slider healthBar;
	public Text healthBarText;
	public float maxHealth;

	public int bonusExp;

	public AudioClip deadSound;

	public bool dead;

	public GameObject seal;
	public Transform sealPos;
	float sealTimer;

	bool deadOn;

	public GameObject colliders;

	void Start () {
		healthBar.gameObject.SetActive(true);
		eight.GetComponent<Animator>().enabled = true;
	}
	
	void Update () {
		healthBar.value = GetComponent<EnemyStats>().Health;
		healthBarText.text = GetComponent<EnemyStats>().Health + "/" + maxHealth;

		if (dead == false) {
			// Following stops at death, so the ghost stays where it died.
			transform.position = eight.position;
		}

		if (skill_1) {
			GetComponent<Animator>().SetBool("Idle", false);
			GetComponent<Animator>().SetBool("Skill_1", true);
			skill_1_Timer += Time.deltaTime;
			// From 0.5 seconds on, each shard that has not yet fired is shown, and both shards
			// turn toward the hero every frame.
			if (skill_1_Timer >= 0.5f) {
				if (ice_1_inst == false) {
					ice_1.SetActive(true);
				}
				if (ice_2_inst == false) {
					ice_2.SetActive(true);
				}
				ice_1.transform.LookAt(GetComponent<EnemyStats>().hero.transform);
				ice_2.transform.LookAt(GetComponent<EnemyStats>().hero.transform);
			}
			if (skill_1_Timer >= 1 && ice_1_inst == false) {
				// The first missile leaves at 1 second and the second at 1.5 seconds; each takes
				// its shard's position and rotation and is given the hero through MissleLink.
				GameObject MISSLE = Instantiate (ice_Missle, ice_1.transform.position, ice_1.transform.rotation);
				MISSLE.GetComponent<MissleLink>().missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats>().hero;
				ice_1.SetActive(false);
				ice_1_inst = true;
			}
			if (skill_1_Timer >= 1.5f && ice_2_inst == false) {
				GameObject MISSLE_2 = Instantiate (ice_Missle, ice_2.transform.position, ice_2.transform.rotation);
				MISSLE_2.GetComponent<MissleLink>().missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats>().hero;
				ice_2.SetActive(false);
				ice_2_inst = true;
			}
			// At 1.75 seconds the fired flags are cleared so that the next cast can show and fire
			// both shards again.
			if (skill_1_Timer >= 1.75f) {
				ice_1_inst = false;
				ice_2_inst = false;
				skill_1_Timer = 0;
				skill_1 = false;
				cooldown = true;
			}
		}

		if (skill_2) {
			GetComponent<Animator>().SetBool("Idle", false);
			GetComponent<Animator>().SetBool("Skill_2", true);
			skill_2_Timer += Time.deltaTime;
			if (skill_2_Timer >= 3.5f) {
				skill_2_Timer = 0;
				skill_2 = false;
				cooldown = true;
			}
		}

		if (skill_3) {
			GetComponent<Animator>().SetBool("Idle", false);
			GetComponent<Animator>().SetBool("Skill_3", true);
			skill_3_Timer += Time.deltaTime;

			// isSpawn limits each cast to one spawner, which receives the hero's camera so it can
			// play its spawn sound.
			if (isSpawn == false) {
				GameObject SPIKES = Instantiate(spikes, spikesSpawn.position, Quaternion.identity);
				SPIKES.GetComponent<spikesSpawn>().cam = GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam;
				isSpawn = true;
			}

			if (skill_3_Timer >= 4) {
				isSpawn = false;
				skill_3_Timer = 0;
				skill_3 = false;
				cooldown = true;
			}
		}


		if (cooldown && dead == false) {
			GetComponent<Animator>().SetBool("Skill_1", false);
			GetComponent<Animator>().SetBool("Skill_2", false);
			GetComponent<Animator>().SetBool("Skill_3", false);
			GetComponent<Animator>().SetBool("Idle", true);
			cooldownTimer += Time.deltaTime;
			if (cooldownTimer >= 1.25f) {
				int r = Random.Range(1, 4);
				if (r == 1) {
					skill_1 = true;
				}
				if (r == 2) {

					skill_2 = true;
				}
				if (r == 3) {
					skill_3 = true;
				}
				cooldownTimer = 0;
				cooldown = false;
			}
		}

		// DEAD runs once, and from two seconds after death onward the seal is repositioned every
		// frame.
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
		GetComponent<Animator>().SetBool("Idle", false);
		GetComponent<Animator>().SetBool("Skill_1", false);
		GetComponent<Animator>().SetBool("Skill_2", false);
		GetComponent<Animator>().SetBool("Skill_3", false);
		GetComponent<Animator>().SetBool("Dead", true);
		dead = true;
		// The skills end and the shards are hidden so none are left hanging mid-aim after death.
		skill_1 = false;
		skill_2 = false;
		skill_3 = false;
		ice_1.SetActive(false);
		ice_2.SetActive(false);
		healthBar.gameObject.SetActive(false);

		GetComponent<EnemyStats>().hero.GetComponent<HeroStats>().currentExp += bonusExp;
		GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);

		if (colliders != null) {
			colliders.GetComponent<Animator>().SetBool("Up", true);
		}
	}
}
