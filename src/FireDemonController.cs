/*
 * Runs a three-phase boss fight. Each frame it first plays a one-second roar. It then copies
 * EnemyStats health into a slider and text, turns toward the hero, walks until within 28 units on
 * x, then idles in a cooldown that picks one of three attacks at random. Each attack is a boolean
 * flag (Magic_1 volleys from spawn points, Magic_2 streams missiles from one point, dash charges)
 * driven by its own timer until the attack clears its flag. Health thresholds, checked only during
 * cooldown, raise level from 1 to 2 to 3, which changes every attack's pattern and turns on
 * particle sets and a new roar. At zero health DEAD runs once, and two seconds later the seal and
 * any boss-rush reward appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireDemonController : MonoBehaviour {

	/// <summary>
	/// Signed x offset, hero minus demon, recomputed every frame: negative means the hero is to the
	/// left.
	/// </summary>
	public float distToHero;
	public bool walk;
	public float speed;

	public bool roar;
	/// <summary>
	/// roarSound makes the roar clip play once per roar, and roarTime measures the roar's
	/// one-second length.
	/// </summary>
	bool roarSound;
	float roarTime;

	public bool Magic_1;
	float Magic_1_Timer;
	public GameObject Magic_1_Missle;
	/// <summary>
	/// Each spawn_N_Inst marks that the level-1 volley already fired from that point in the current
	/// cast. The timer stays past each threshold for many frames, so without the flag a missile
	/// would spawn every frame. The fifth point needs no flag because its shot ends the cast.
	/// </summary>
	bool spawn_1_Inst;
	public Transform spawn_1;
	bool spawn_2_Inst;
	public Transform spawn_2;
	bool spawn_3_Inst;
	public Transform spawn_3;
	bool spawn_4_Inst;
	public Transform spawn_4;
	public Transform spawn_5;
	/// <summary>
	/// The level-3 volley fires from these seven points instead of spawn_1 to spawn_5.
	/// </summary>
	public Transform spawn_1_lvl;
	public Transform spawn_2_lvl;
	public Transform spawn_3_lvl;
	public Transform spawn_4_lvl;
	public Transform spawn_5_lvl;
	public Transform spawn_6_lvl;
	public Transform spawn_7_lvl;

	public bool Magic_2;
	float Magic_2_Timer;
	public GameObject Magic_2_Missle;
	public Transform Magic_2_FireSpawn;
	/// <summary>
	/// Interval timer between Magic_2 shots. It starts at 0, so the very first cast waits one
	/// interval after its wind-up. Each finished cast presets it to 0.25, which meets every level's
	/// interval, so later casts shoot as soon as the wind-up ends.
	/// </summary>
	float Magic_2_FireSpawningTimer;

	public bool dash;
	float dash_timer;
	public Transform leftPoint;
	/// <summary>
	/// Both ranges are overwritten every dash frame, so Inspector values have no lasting effect.
	/// </summary>
	public float leftRange;
	public Transform rightPoint;
	public float rightRange;

	/// <summary>
	/// True while the demon idles before choosing its next attack.
	/// </summary>
	public bool cooldown;
	float cooldownTimer;

	public GameObject particle_1;
	public GameObject particle_2;
	public GameObject particle_3;
	public GameObject particle_4;
	public GameObject particle_5;
	public GameObject particle_6;
	public GameObject particle_7;
	public GameObject particle_8;
	public GameObject particle_9;

	public GameObject Two_particle_1;
	public GameObject Two_particle_2;
	public GameObject Two_particle_3;
	public GameObject Two_particle_4;
	public GameObject Two_particle_5;
	public GameObject Two_particle_6;
	public GameObject Two_particle_7;
	public GameObject Two_particle_8;
	public GameObject Two_particle_9;

	public Slider healthBar;
	public Text healthBarText;
	public float maxHealth;

	public int bonusExp;

	/// <summary>
	/// Health at or below healthForLevel_2 moves level 1 to 2, and at or below healthForLevel_3
	/// moves 2 to 3; Start may change both.
	/// </summary>
	public int level = 1;
	public float healthForLevel_2 = 2000;
	public float healthForLevel_3 = 1000;

	public AudioClip fireSpawn;
	public AudioClip deadSound;
	public bool dead;

	public GameObject seal;
	public Transform sealPos;
	/// <summary>
	/// sealTimer counts seconds since death, and sealOne makes the seal and rewards appear only
	/// once.
	/// </summary>
	float sealTimer;
	bool sealOne;

	public GameObject lava;

	/// <summary>
	/// Guards DEAD so it runs on the first zero-health frame only.
	/// </summary>
	bool deadOn;

	public bool bossRush;
	public GameObject fairy;
	public GameObject lastWeapon;
	public GameObject levelComplete;
	public Image lvlCompMaxLVL;

	/// <summary>
	/// Difficulty difLvl 1 halves both thresholds to 1000/500, difLvl 3 doubles them to 4000/2000,
	/// and any other value keeps 2000/1000. The fight then opens with a roar.
	/// </summary>
	void Start () {
		healthBar.gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("difLvl") == 1) {
			healthForLevel_2 = 1000;
			healthForLevel_3 = 500;
		}
		if (PlayerPrefs.GetInt ("difLvl") == 3) {
			healthForLevel_2 = 4000;
			healthForLevel_3 = 2000;
		}
		roar = true;
	}
	
	// Update is called once per frame
	void Update () {
		// While roaring, the facing block below can't start walking or cooldown. The sound plays
		// once at 0.1 s, and at 1 s the roar ends and the animator returns to Idle.
		if (roar) {
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Roar", true);
			roarTime += Time.deltaTime;
			if (roarTime >= 0.1f && roarSound == false) {
				GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (deadSound);
				roarSound = true;
			}
			if (roarTime >= 1f) {
				roarTime = 0;
				roarSound = false;
				GetComponent<Animator> ().SetBool ("Idle", true);
				GetComponent<Animator> ().SetBool ("Roar", false);
				roar = false;
			}
		}

		// Health is mirrored every frame; maxHealth is filled in from outside before this
		// controller is enabled.
		healthBar.value = GetComponent<EnemyStats> ().Health;
		healthBarText.text = GetComponent<EnemyStats> ().Health + "/" + maxHealth;

		//направление героя будет определять поворот

		distToHero = GetComponent<EnemyStats> ().hero.transform.position.x - transform.position.x;

		// Facing and approach run only while no attack is active and the demon is alive. For
		// example, with the hero 30 units left (distToHero = -30) it walks; at -20 it stops and
		// enters cooldown. An offset of exactly 0 matches neither branch.
		if (distToHero < 0 && dead == false && Magic_1 == false && Magic_2 == false && dash == false) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
			if (distToHero <= -28f && cooldown == false && roar == false) {
				walk = true;
				cooldown = false;
			}         
			if (distToHero > -28f && cooldown == false && roar == false) {
				walk = false;
				cooldown = true;
			}
		}
		if (distToHero > 0 && dead == false && Magic_1 == false && Magic_2 == false && dash == false) {
			// A 180° turn about y flips transform.right to -x, so the same -transform.right
			// movement heads toward the hero on either side.
			transform.rotation = Quaternion.Euler (0, 180, 0);
			if (distToHero >= 28f && cooldown == false && roar == false) {
				walk = true;
				cooldown = false;
			}
			if (distToHero < 28f && cooldown == false && roar == false) {
				walk = false;
				cooldown = true;
			}
		}


		// Walking clears every other animation flag and moves along -transform.right: toward -x
		// when the rotation is 0, toward +x when it is 180°.
		if (walk == true && dead == false) {
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Magic_1", false);
			GetComponent<Animator> ().SetBool ("Magic_2", false);
			GetComponent<Animator> ().SetBool ("Magic_2_2", false);
			GetComponent<Animator> ().SetBool ("Magic_2_3", false);
			GetComponent<Animator> ().SetBool ("Dash", false);
			GetComponent<Animator> ().SetBool ("Walk", true);
			transform.position += transform.right * -speed * Time.deltaTime;
		}


		// Magic_1's animator flag is left set when the cast ends; the next frame's walk or
		// cooldown block clears it.
		if (Magic_1 == true) {
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Magic_1", true);
			Magic_1_Timer += Time.deltaTime;

			if (level == 1) {
				// Level 1 fires five missiles staggered at 0.5, 0.8, 1.1, 1.4 and 1.7 s. The last
				// shot resets the timer and all four flags so the next cast starts fresh.
				if (Magic_1_Timer >= 0.5f && spawn_1_Inst == false) {
					GameObject missle = Instantiate (Magic_1_Missle, spawn_1.position, Quaternion.identity);
					// Every missile is given the hero and this demon as references through
					// EnemyMissle.
					missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					spawn_1_Inst = true;
				}

				if (Magic_1_Timer >= 0.8f && spawn_2_Inst == false) {
					GameObject missle = Instantiate (Magic_1_Missle, spawn_2.position, Quaternion.identity);
					missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					spawn_2_Inst = true;
				}
				if (Magic_1_Timer >= 1.1f && spawn_3_Inst == false) {
					GameObject missle = Instantiate (Magic_1_Missle, spawn_3.position, Quaternion.identity);
					missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					spawn_3_Inst = true;
				}
				if (Magic_1_Timer >= 1.4f && spawn_4_Inst == false) {
					GameObject missle = Instantiate (Magic_1_Missle, spawn_4.position, Quaternion.identity);
					missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					spawn_4_Inst = true;
				}
				if (Magic_1_Timer >= 1.7f) {
					GameObject missle = Instantiate (Magic_1_Missle, spawn_5.position, Quaternion.identity);
					missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					Magic_1_Timer = 0;
					Magic_1 = false;
					spawn_1_Inst = false;
					spawn_2_Inst = false;
					spawn_3_Inst = false;
					spawn_4_Inst = false;
				}

			}

			if (level == 2) {
				// Level 2 fires all five points at once at 0.6 s. The fire sound plays only for
				// the first two missiles.
				if (Magic_1_Timer >= 0.6f) {
					GameObject missle_1 = Instantiate (Magic_1_Missle, spawn_1.position, Quaternion.identity);
					missle_1.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_1.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					GameObject missle_2 = Instantiate (Magic_1_Missle, spawn_2.position, Quaternion.identity);
					missle_2.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_2.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					GameObject missle_3 = Instantiate (Magic_1_Missle, spawn_3.position, Quaternion.identity);
					missle_3.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_3.GetComponent<EnemyMissle> ().enemy = gameObject;
					GameObject missle_4 = Instantiate (Magic_1_Missle, spawn_4.position, Quaternion.identity);
					missle_4.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_4.GetComponent<EnemyMissle> ().enemy = gameObject;
					GameObject missle_5 = Instantiate (Magic_1_Missle, spawn_5.position, Quaternion.identity);
					missle_5.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_5.GetComponent<EnemyMissle> ().enemy = gameObject;
					Magic_1_Timer = 0;
					Magic_1 = false;
				}
			}
			if (level == 3) {
				// Level 3 fires seven missiles at once at 0.6 s from the _lvl points, with sound
				// for the first two.
				if (Magic_1_Timer >= 0.6f) {
					GameObject missle_1 = Instantiate (Magic_1_Missle, spawn_1_lvl.position, Quaternion.identity);
					missle_1.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_1.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					GameObject missle_2 = Instantiate (Magic_1_Missle, spawn_2_lvl.position, Quaternion.identity);
					missle_2.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_2.GetComponent<EnemyMissle> ().enemy = gameObject;
					GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
					GameObject missle_3 = Instantiate (Magic_1_Missle, spawn_3_lvl.position, Quaternion.identity);
					missle_3.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_3.GetComponent<EnemyMissle> ().enemy = gameObject;
					GameObject missle_4 = Instantiate (Magic_1_Missle, spawn_4_lvl.position, Quaternion.identity);
					missle_4.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_4.GetComponent<EnemyMissle> ().enemy = gameObject;
					GameObject missle_5 = Instantiate (Magic_1_Missle, spawn_5_lvl.position, Quaternion.identity);
					missle_5.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_5.GetComponent<EnemyMissle> ().enemy = gameObject;
					GameObject missle_6 = Instantiate (Magic_1_Missle, spawn_6_lvl.position, Quaternion.identity);
					missle_6.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_6.GetComponent<EnemyMissle> ().enemy = gameObject;
					GameObject missle_7 = Instantiate (Magic_1_Missle, spawn_7_lvl.position, Quaternion.identity);
					missle_7.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;
					missle_7.GetComponent<EnemyMissle> ().enemy = gameObject;
					Magic_1_Timer = 0;
					Magic_1 = false;
				}
			}
		}

		// After a 0.5 s wind-up, Magic_2 fires one missile per interval, using the spawn point's
		// rotation as the missile's direction. For example, level 1 shoots at 0.5 s (preset timer)
		// and then about every 0.25 s until 2 s, roughly seven shots, depending on frame timing.
		if (Magic_2 == true) {
			GetComponent<Animator> ().SetBool ("Idle", false);
			Magic_2_Timer += Time.deltaTime;

			if (level == 1) {
				GetComponent<Animator> ().SetBool ("Magic_2", true);

				if (Magic_2_Timer >= 0.5f) {
					Magic_2_FireSpawningTimer += Time.deltaTime;
					if (Magic_2_FireSpawningTimer >= 0.25f) {
						GameObject missle = Instantiate (Magic_2_Missle, Magic_2_FireSpawn.position, Magic_2_FireSpawn.rotation);
						missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;        
						missle.GetComponent<EnemyMissle> ().enemy = gameObject;  
						GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
						Magic_2_FireSpawningTimer = 0;
					}
				}
				if (Magic_2_Timer >= 2f) {
					Magic_2_Timer = 0;
					// Preset so the next cast's first shot comes right at the end of its wind-up.
					Magic_2_FireSpawningTimer = 0.25f;
					Magic_2 = false;
				}
			}

			else if (level == 2) {
				GetComponent<Animator> ().SetBool ("Magic_2_2", true);
				if (Magic_2_Timer >= 0.5f) {
					Magic_2_FireSpawningTimer += Time.deltaTime;
					// Level 2 shortens the interval to 0.15 s and lengthens the cast to 2.25 s.
					if (Magic_2_FireSpawningTimer >= 0.15f) {
						GameObject missle = Instantiate (Magic_2_Missle, Magic_2_FireSpawn.position, Magic_2_FireSpawn.rotation);
						missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;        
						missle.GetComponent<EnemyMissle> ().enemy = gameObject;  
						GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
						Magic_2_FireSpawningTimer = 0;
					}
				}
				if (Magic_2_Timer >= 2.25f) {
					Magic_2_Timer = 0;
					Magic_2_FireSpawningTimer = 0.25f;
					Magic_2 = false;
				}
			}

			else if (level == 3) {
				GetComponent<Animator> ().SetBool ("Magic_2_3", true);
				if (Magic_2_Timer >= 0.5f) {
					Magic_2_FireSpawningTimer += Time.deltaTime;
					// Level 3 uses a 0.1 s interval over 2.5 s, the densest stream.
					if (Magic_2_FireSpawningTimer >= 0.1f) {
						GameObject missle = Instantiate (Magic_2_Missle, Magic_2_FireSpawn.position, Magic_2_FireSpawn.rotation);
						missle.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;        
						missle.GetComponent<EnemyMissle> ().enemy = gameObject;  
						GetComponent<EnemyStats> ().hero.GetComponent<HeroController> ().cam.GetComponent<SoundPlay> ().play (fireSpawn);
						Magic_2_FireSpawningTimer = 0;
					}
				}
				if (Magic_2_Timer >= 2.5f) {
					Magic_2_Timer = 0;
					Magic_2_FireSpawningTimer = 0.25f;
					Magic_2 = false;
				}
			}
		}

		// Facing isn't updated during a dash, because the facing block requires dash to be false,
		// so the charge keeps the direction it started with.
		if (dash == true) {
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Dash", true);
			dash_timer += Time.deltaTime;


			// leftRange is the demon's distance right of leftPoint and rightRange is its signed
			// distance from rightPoint. With leftPoint at x = 0 and the demon at x = 8, leftRange
			// is 8 and the dash ends. These checks run from the first frame, so a dash chosen
			// within 10 units of either point stops at once.
			leftRange = transform.position.x - leftPoint.transform.position.x;
			rightRange = transform.position.x - rightPoint.transform.position.x;
            if (leftRange < 10) {
                dash_timer = 0;
                dash = false;
            }
            if (rightRange > -10) {
                dash_timer = 0;
                dash = false;
            }

			// Movement starts only after a 0.3 s wind-up, at 1.5, 1.8 or 2.1 times walking speed
			// for levels 1 to 3.
			if (dash_timer >= 0.3f) {
				if (level == 1) {
					transform.position += transform.right * -speed * 1.5f * Time.deltaTime;
				}
				if (level == 2) {
					transform.position += transform.right * -speed * 1.8f * Time.deltaTime;
				}
				if (level == 3) {
					transform.position += transform.right * -speed * 2.1f * Time.deltaTime;
				}
			}
			// A dash that never reaches a boundary still ends after 2 s.
			if (dash_timer > 2) {
				dash_timer = 0;
				dash = false;
			}
		}


		// Cooldown forces the Idle animation for 1.25 s and then picks an attack.
		if (cooldown == true && dead == false) {
			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Roar", false);
			GetComponent<Animator> ().SetBool ("Magic_1", false);
			GetComponent<Animator> ().SetBool ("Magic_2", false);
			GetComponent<Animator> ().SetBool ("Magic_2_2", false);
			GetComponent<Animator> ().SetBool ("Magic_2_3", false);
			GetComponent<Animator> ().SetBool ("Dash", false);
			GetComponent<Animator> ().SetBool ("Idle", true);
			cooldownTimer += Time.deltaTime;
			if(cooldownTimer >= 1.25f)
			{		
				// The integer Random.Range excludes its upper bound, so the result is 1, 2 or 3,
				// one per attack, with equal odds.
				int randomAction = Random.Range (1, 4);
				if (randomAction == 1) {
					Magic_1 = true;
				}
				if (randomAction == 2) {
					Magic_2 = true;
				}
				if (randomAction == 3) {
					dash = true;
				}
				cooldownTimer = 0;
				cooldown = false;
			}

			// Phase changes are checked only inside cooldown, so damage taken during an attack
			// takes effect at the next cooldown. The block cancels every attack and its timers and
			// flags, raises the level, shows the first particle set and starts a roar. Clearing
			// cooldown lets the facing block choose walk or cooldown again once the roar ends.
			if (level == 1 && GetComponent<EnemyStats> ().Health <= healthForLevel_2) {
				cooldown = false;
				cooldownTimer = 0;
				dash_timer = 0;
				dash = false;
				Magic_2_Timer = 0;
				Magic_2_FireSpawningTimer = 0.25f;
				Magic_2 = false;
				Magic_1_Timer = 0;
				Magic_1 = false;
				spawn_1_Inst = false;
				spawn_2_Inst = false;
				spawn_3_Inst = false;
				spawn_4_Inst = false;
				GetComponent<Animator> ().SetBool ("Walk", false);
				GetComponent<Animator> ().SetBool ("Roar", false);
				GetComponent<Animator> ().SetBool ("Magic_1", false);
				GetComponent<Animator> ().SetBool ("Magic_2", false);
				GetComponent<Animator> ().SetBool ("Magic_2_2", false);
				GetComponent<Animator> ().SetBool ("Magic_2_3", false);
				GetComponent<Animator> ().SetBool ("Dash", false);
				GetComponent<Animator> ().SetBool ("Idle", true);
				level += 1;

				particle_1.SetActive (true);
				particle_2.SetActive (true);
				particle_3.SetActive (true);
				particle_4.SetActive (true);
				particle_5.SetActive (true);
				particle_6.SetActive (true);
				particle_7.SetActive (true);
				particle_8.SetActive (true);
				particle_9.SetActive (true);

				roar = true;
			}
			// This check follows the level increment in the same frame. If health is already at or
			// below healthForLevel_3 when level 1 ends, the demon goes straight on to level 3 in
			// one frame.
			if (level == 2 && GetComponent<EnemyStats> ().Health <= healthForLevel_3) {
				cooldown = false;
				cooldownTimer = 0;
				dash_timer = 0;
				dash = false;
				Magic_2_Timer = 0;
				Magic_2_FireSpawningTimer = 0.25f;
				Magic_2 = false;
				Magic_1_Timer = 0;
				Magic_1 = false;
				spawn_1_Inst = false;
				spawn_2_Inst = false;
				spawn_3_Inst = false;
				spawn_4_Inst = false;
				GetComponent<Animator> ().SetBool ("Walk", false);
				GetComponent<Animator> ().SetBool ("Roar", false);
				GetComponent<Animator> ().SetBool ("Magic_1", false);
				GetComponent<Animator> ().SetBool ("Magic_2", false);
				GetComponent<Animator> ().SetBool ("Magic_2_2", false);
				GetComponent<Animator> ().SetBool ("Magic_2_3", false);
				GetComponent<Animator> ().SetBool ("Dash", false);
				GetComponent<Animator> ().SetBool ("Idle", true);
				level += 1;

				Two_particle_1.SetActive (true);
				Two_particle_2.SetActive (true);
				Two_particle_3.SetActive (true);
				Two_particle_4.SetActive (true);
				Two_particle_5.SetActive (true);
				Two_particle_6.SetActive (true);
				Two_particle_7.SetActive (true);
				Two_particle_8.SetActive (true);
				Two_particle_9.SetActive (true);

				roar = true;
			}
		}
		// Death is checked on every frame, whatever the demon is doing.
		if (GetComponent<EnemyStats> ().Health <= 0) {
			if (deadOn == false) {
				DEAD ();
				deadOn = true;
			}

			sealTimer += Time.deltaTime;
			// Two seconds after death the seal appears at sealPos. In boss rush, the stored
			// bossRush value 0 shows the fairy, 1 shows the last weapon, and 3 completes the
			// level. A value of 2 was already raised to 3 by DEAD, so that case also completes the
			// level.
			if (sealTimer >= 2 && sealOne == false) {
				seal.SetActive (true);
				seal.transform.position = sealPos.position;
				if (bossRush == true) {
                    if (PlayerPrefs.GetInt("bossRush") == 0)
                    {
                        fairy.SetActive(true);
                        fairy.transform.position = sealPos.position;
                    }
                    if (PlayerPrefs.GetInt("bossRush") == 1)
                    {
                        lastWeapon.SetActive(true);
                        lastWeapon.transform.position = sealPos.position;
                    }
					if (PlayerPrefs.GetInt("bossRush") == 3) {
						levelComplete.GetComponent<LevelComplete>().lvlComplete(); 
						lvlCompMaxLVL.gameObject.SetActive(true);
					}
				}
				sealOne = true;

			}

		}
	}

	/// <summary>
	/// Switches the animator to Dead and disables the lava's collider. It clears every action flag
	/// so the Update blocks stop, hides the health bar, adds bonusExp to the hero and plays the
	/// death sound.
	/// </summary>
	void DEAD ()
	{
		GetComponent<Animator> ().SetBool ("Walk", false);
		GetComponent<Animator> ().SetBool ("Roar", false);
		GetComponent<Animator> ().SetBool ("Magic_1", false);
		GetComponent<Animator> ().SetBool ("Magic_2", false);
		GetComponent<Animator> ().SetBool ("Magic_2_2", false);
		GetComponent<Animator> ().SetBool ("Magic_2_3", false);
		GetComponent<Animator> ().SetBool ("Dash", false);
		GetComponent<Animator> ().SetBool ("Idle", false);
		GetComponent<Animator> ().SetBool ("Dead", true);
		lava.GetComponent<BoxCollider2D> ().enabled = false;
		dead = true;
		roar = false;
		Magic_1 = false;
		Magic_2 = false;
		dash = false;
		healthBar.gameObject.SetActive (false);
		GetComponent<EnemyStats> ().hero.GetComponent<HeroStats> ().currentExp += bonusExp;
		GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);
        // In boss-rush stage 2 the hero also gets 35000 extra experience, and the stored stage
        // advances to 3.
        if (PlayerPrefs.GetInt("bossRush") == 2)
        {
            GetComponent<EnemyStats>().hero.GetComponent<HeroStats>().currentExp += 35000;
            PlayerPrefs.SetInt("bossRush", 3);
        }
    }

}
