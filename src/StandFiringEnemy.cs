/*
 * A stationary shooter that fires missiles at the hero while the player stays inside its trigger,
 * and on death pays out experience and gold before removing itself. The trigger callbacks set
 * firing. Update runs an attack cycle: the attack animation, one missile partway through, then a
 * cooldown. The cycle pauses while the hero is disabled. Once Health on the linked EnemyStats
 * reaches 0, Update runs a one-time death step followed by a timed cleanup.
 */
using UnityEngine;

public class StandFiringEnemy : MonoBehaviour {

    public GameObject enemy;

    public GameObject missle;
    public Transform missleSpawn;
    public AudioClip missleSpawnSound;
    public float attackAnimDuration;
    public float missleInAttackTime;
    private bool missleIsSpawned;
    private float attackTimer;
    private bool attackCooldown;
    public float cooldown;
    private float cooldownTimer;

    public int bonusExp;
    private GameObject gold_1;
    private GameObject gold_2;
    private GameObject gold_3;
    private float goldSpeed = 20;
    public GameObject gold;
    private bool timer;
    private bool oneDead;
    private float time;
    public float timerDead;
    public AudioClip deadSound;

    private bool firing;
    public bool Rotating;
    private float range;

    void Start () {
		
	}
	
	
	void Update () {

        if (Rotating == true)
        {
            // The enemy faces with yaw 0 when the hero is left of it and with yaw 180 otherwise,
            // including when they share the same x.
            range = enemy.GetComponent<EnemyStats>().hero.transform.position.x - enemy.transform.position.x;
            if (range < 0)
            {
                enemy.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            if (range >= 0)
            {
                enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }

        // Example: missleInAttackTime 0.4, attackAnimDuration 1 and cooldown 2 give a shot 0.4 s
        // into each attack and a new attack every 3 s. Leaving the trigger mid-attack does not
        // reset attackTimer or missleIsSpawned, so the cycle resumes where it stopped.
        if (firing && !attackCooldown && !enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().disabled)
        {
            enemy.GetComponent<Animator>().SetBool("Idle", false);
            enemy.GetComponent<Animator>().SetBool("Attack", true);
            attackTimer = attackTimer + Time.deltaTime;

            if(attackTimer >= missleInAttackTime && !missleIsSpawned)
            {
                // The missile is linked to the same hero and to this enemy, which its hit logic
                // reads.
                GameObject missle1 = Instantiate(missle, missleSpawn.position, enemy.transform.rotation);
                missle1.GetComponent<EnemyMissle>().hero = enemy.GetComponent<EnemyStats>().hero;
                missle1.GetComponent<EnemyMissle>().enemy = enemy;
                enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(missleSpawnSound);
                missleIsSpawned = true;
            }


            if (attackTimer >= attackAnimDuration)
            {
                enemy.GetComponent<Animator>().SetBool("Attack", false);
                enemy.GetComponent<Animator>().SetBool("Idle", true);
                attackCooldown = true;
                attackTimer = 0;
                missleIsSpawned = false;
            }
        }

        if (attackCooldown)
        {
            cooldownTimer = cooldownTimer + Time.deltaTime;

            if (cooldownTimer >= cooldown)
            {
                attackCooldown = false;
                cooldownTimer = 0;
            }
        }

        // Idle is forced while nobody is in range or the hero is disabled. It is skipped once
        // health is gone, so it cannot override the Dead animation.
        if ((!firing || enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().disabled) && enemy.GetComponent<EnemyStats>().Health > 0)
        {
            enemy.GetComponent<Animator>().SetBool("Attack", false);
            enemy.GetComponent<Animator>().SetBool("Idle", true);
        }

        // oneDead makes this block run once, so the experience, the three gold pickups and the
        // death sound are each granted a single time.
        if (enemy.GetComponent<EnemyStats>().Health <= 0 && !oneDead)
        {
            enemy.GetComponent<Animator>().SetBool("Attack", false);
            enemy.GetComponent<Animator>().SetBool("Idle", false);
            enemy.GetComponent<Animator>().SetBool("Dead", true);
            firing = false;
            attackTimer = 0;
            enemy.GetComponent<BoxCollider2D>().enabled = false;
            enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroStats>().currentExp += bonusExp;
            gold_1 = Instantiate(gold, transform.position, Quaternion.identity);
            gold_2 = Instantiate(gold, transform.position, Quaternion.identity);
            gold_3 = Instantiate(gold, transform.position, Quaternion.identity);
            gold_1.GetComponent<GetGold>().hero = enemy.GetComponent<EnemyStats>().hero;
            gold_2.GetComponent<GetGold>().hero = enemy.GetComponent<EnemyStats>().hero;
            gold_3.GetComponent<GetGold>().hero = enemy.GetComponent<EnemyStats>().hero;
            timer = true;
            oneDead = true;
            enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);
        }

        if (timer)
        {
            // gold_1 slides along this object's right, gold_2 slides the opposite way, and gold_3
            // stays put. The speed drops by 1.5 per frame, not per second. Speeds 20, 18.5 … 0.5
            // give 14 frames of movement, about 2.87 units in all with a fixedDeltaTime of 0.02.
            if (gold_1 != null)
            {
                gold_1.transform.position += transform.right * goldSpeed * Time.fixedDeltaTime;
            }

            if (gold_2 != null)
            {
                gold_2.transform.position += transform.right * -goldSpeed * Time.fixedDeltaTime;
            }

            if (goldSpeed > 0)
            {
                goldSpeed = Mathf.Max(goldSpeed - 1.5f, 0);
            }


            attackTimer = 0;
            time += Time.deltaTime;
            if (time >= timerDead)
            {
                // Only this script's GameObject is destroyed here; the gold pickups stay in the
                // scene.
                Destroy(this.gameObject);
            }
        }

    }

    /// <summary>
    /// firing follows the player's presence in this trigger: entering sets it and leaving clears
    /// it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
             firing = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            firing = false;
        }
    }
}
