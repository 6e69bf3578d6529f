/*
 * Runs a boss enemy through a per-frame state machine. It turns to face the hero, walks toward
 * them until within 25 units on x, then idles for a cooldown. After the cooldown it randomly
 * starts either a ring of missiles or a mummy summon, then picks walk or cooldown again. The flags
 * walk, cooldown, magic_1, mummy_Summon and dead are the shared state: each block of Update reads
 * and clears them. Health is read from a sibling EnemyStats each frame. Once it reaches zero, DEAD
 * runs once and a seal object appears two seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnubisController : MonoBehaviour {

	/// <summary>
	/// Hero x minus boss x. Negative means the hero is to the left and positive means to the right;
	/// exactly zero matches neither facing block.
	/// </summary>
	public float distToHero;
	public bool walk;
	public float speed;

	public bool magic_1;
	public GameObject magic_1_Missle;
	public Transform magic_1_Spawn;
	/// <summary>
	/// Seconds spent winding up the missile volley; set back to zero when the volley fires.
	/// </summary>
	float magic_1_Timer;
	public AudioClip magic_1_SpawnSound;

	public bool mummy_Summon;

	public GameObject mummy;
	public Transform mummy_Spawn;
	float mummy_Timer;
	public Transform leftPoint;
	public Transform rightPoint;

	public bool cooldown;
	float cooldownTimer;

	public Slider healthBar;
	public Text healthBarText;

	public float maxHealth;

	public int bonusExp;


	public AudioClip deadSound;
	public bool dead;

	public GameObject seal;
	public Transform sealPos;
	/// <summary>
	/// Seconds since health first reached zero; the seal appears once this passes 2.
	/// </summary>
	float sealTimer;
	/// <summary>
	/// Latch so DEAD, with its exp award and sound, runs only on the first frame of zero health.
	/// </summary>
	bool deadOn;
	public GameObject colliders;

	void Start () {

		healthBar.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// Read every frame so the bar follows damage applied through EnemyStats. StartAnubis fills
		// maxHealth and the slider maximum, so 40 of 100 shows "40/100".
		healthBar.value = GetComponent<EnemyStats> ().Health;
		healthBarText.text = "" + GetComponent<EnemyStats> ().Health + "/" + maxHealth;

		distToHero = GetComponent<EnemyStats> ().hero.transform.position.x - transform.position.x;

		// Hero on the left: walk if 25 or more units away, otherwise stop and start the cooldown.
		// The inner checks skip while an attack flag is set, though facing still updates.
		if (distToHero < 0 && cooldown==false && dead==false) {
			transform.rotation = Quaternion.Euler(0,0,0);

			if (distToHero <= -25 && cooldown==false && magic_1==false && mummy_Summon==false) {
				walk = true;
				cooldown = false;
			}
			if (distToHero > -25 && cooldown==false && magic_1==false && mummy_Summon==false) {
				walk = false;
				cooldown = true;
			}
		}

		if (distToHero > 0 && cooldown==false && dead==false) {
			// Mirror case for a hero on the right; the 180-degree yaw flips transform.right, so
			// the walk step below still heads toward the hero.
			transform.rotation = Quaternion.Euler(0,180,0);

			if (distToHero >= 25 && cooldown==false && magic_1==false && mummy_Summon==false) {
				walk = true;
				cooldown = false;
			}
			if (distToHero < 25 && cooldown==false && magic_1==false && mummy_Summon==false) {
				walk = false;
				cooldown = true;
			}
		}



		if (walk==true && dead==false) {

			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Walk", true);
			GetComponent<Animator> ().SetBool ("Magic_1", false);
			GetComponent<Animator> ().SetBool ("Mummy", false);

			// Moves along -transform.right: with yaw 0 that is -x, and with yaw 180 it is +x.
			transform.position +=  transform.right * -speed * Time.deltaTime;
		}

		if (magic_1==true) {

			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Magic_1", true);
			GetComponent<Animator> ().SetBool ("Mummy", false);


			magic_1_Timer += Time.deltaTime;

			if (magic_1_Timer >= 0.5f) {

				GameObject clone;
				// Eight copies at 45-degree steps from 0 to 315 cover a full circle, and each one
				// gets the hero reference from EnemyStats.
				clone = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 0));
				clone.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone2;
				clone2 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 45));
				clone2.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone3;
				clone3 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 90));
				clone3.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone4;
				clone4 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 135));
				clone4.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone5;
				clone5 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 180));
				clone5.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone6;
				clone6 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 225));
				clone6.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone7;
				clone7 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 270));
				clone7.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GameObject clone8;
				clone8 = Instantiate(magic_1_Missle, magic_1_Spawn.position, Quaternion.Euler(0, 0, 315));
				clone8.GetComponent<EnemyMissle> ().hero = GetComponent<EnemyStats> ().hero;

				GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(magic_1_SpawnSound);

				magic_1_Timer = 0;
				// Clearing the flag lets the range checks above choose walk or cooldown again on
				// the next frame.
				magic_1 = false;
			}
		}

		if (mummy_Summon==true) {

			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Idle", false);
			GetComponent<Animator> ().SetBool ("Magic_1", false);
			GetComponent<Animator> ().SetBool ("Mummy", true);

			mummy_Timer += Time.deltaTime;

			if (mummy_Timer >= 0.4f) {

				// The mummy is turned toward the hero's side and shares this boss's
				// leftPoint/rightPoint limits. If distToHero is exactly zero, neither branch runs
				// and no mummy spawns, but the flag is still cleared.
				if (distToHero < 0) { 

					GameObject clone9;
					clone9 = Instantiate(mummy, mummy_Spawn.position, Quaternion.Euler(0, 180, 0));
					clone9.GetComponent<EnemyStats> ().hero = GetComponent<EnemyStats> ().hero;
					clone9.GetComponent<WalkEnemy> ().hero = GetComponent<EnemyStats> ().hero;
					clone9.GetComponent<WalkEnemy> ().leftPoint = leftPoint;
					clone9.GetComponent<WalkEnemy> ().rightPoint = rightPoint;
					clone9.GetComponent<WalkEnemy> ().movingLeft = true;



				}

				if (distToHero > 0) { 

					GameObject clone9;
					clone9 = Instantiate(mummy, mummy_Spawn.position, Quaternion.Euler(0, 0, 0));
					clone9.GetComponent<EnemyStats> ().hero = GetComponent<EnemyStats> ().hero;
					clone9.GetComponent<WalkEnemy> ().hero = GetComponent<EnemyStats> ().hero;
					clone9.GetComponent<WalkEnemy> ().leftPoint = leftPoint;
					clone9.GetComponent<WalkEnemy> ().rightPoint = rightPoint;
					clone9.GetComponent<WalkEnemy> ().movingLeft = false;

				}

				mummy_Timer = 0;
				mummy_Summon = false;
			}
		}

		if (cooldown==true && dead==false) {
			
			GetComponent<Animator> ().SetBool ("Walk", false);
			GetComponent<Animator> ().SetBool ("Idle", true);
			GetComponent<Animator> ().SetBool ("Magic_1", false);
			GetComponent<Animator> ().SetBool ("Mummy", false);


			cooldownTimer+=Time.deltaTime;

			if (cooldownTimer >= 1.25f) {

				// The int overload excludes the upper bound, so this yields 1 or 2: 1 casts the
				// missile ring and 2 summons a mummy.
				int randomAttack = UnityEngine.Random.Range (1, 3);

				if (randomAttack == 1) {
					magic_1 = true;
				}
				if (randomAttack == 2) {
					mummy_Summon = true;
				}

				cooldownTimer = 0;
				// With cooldown cleared and an attack flag set, the range checks stay idle until
				// that attack clears its flag.
				cooldown = false;
			}
		}

		// Checked on every frame after death too, so sealTimer keeps counting; from 2 seconds on,
		// the seal is moved to sealPos each frame.
		if (GetComponent<EnemyStats> ().Health <= 0) {

			if (deadOn == false) {
				DEAD ();
				deadOn = true;
			}

			sealTimer += Time.deltaTime;

			if (sealTimer >= 2f) {
				seal.SetActive (true);
				seal.transform.position = sealPos.position;
			}
		}
	}

	/// <summary>
	/// Sets the animator to its dead state, and sets dead so that walking, facing and cooldown
	/// stop. It then hides the bar, adds bonusExp to the hero's currentExp and plays the death
	/// sound through the hero's camera. colliders is optional; when present, its Up animation
	/// starts.
	/// </summary>
	void DEAD(){
		GetComponent<Animator> ().SetBool ("Walk", false);
		GetComponent<Animator> ().SetBool ("Idle", false);
		GetComponent<Animator> ().SetBool ("Magic_1", false);
		GetComponent<Animator> ().SetBool ("Mummy", false);
		GetComponent<Animator> ().SetBool ("Dead", true);
		dead = true;
		healthBar.gameObject.SetActive (false);
		GetComponent<EnemyStats> ().hero.GetComponent<HeroStats> ().currentExp += bonusExp;
		GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);

		if (colliders != null) {
			colliders.GetComponent<Animator> ().SetBool ("Up", true);
		}

	}


}
