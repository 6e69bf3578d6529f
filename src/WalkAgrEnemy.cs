/*
 * Drives a patrolling enemy that walks between two points and speeds up for a while after the hero
 * enters its trigger. It can optionally stop to play an attack when the hero is close, and on
 * death it pays out experience and gold. Update picks the direction, handles death, counts down
 * aggro and runs the attack timer, while FixedUpdate moves the body. Animations go to
 * mainPartEnemy's Animator when that field is assigned and to enemy's otherwise, except the attack
 * parameters, which always go to enemy. After death it waits timerDead seconds, then destroys both
 * enemy and this object.
 */
using UnityEngine;

public class WalkAgrEnemy : MonoBehaviour
{

    public GameObject hero;
    public GameObject enemy;

    public bool movingLeft = true;
    public GameObject mainPartEnemy;


    public Transform leftPoint;
    private float leftDistance;
    public Transform rightPoint;
    private float rightDistance;

    public float speed;
    public float agrSpeed;

    public bool agr;
    public float agrDuration;
    private float agrTimer;
    public AudioClip agrSound;

    public bool Attacking;
    public float AttackingRange;
    public float AttackAnimationTime;
    public float range;
    private bool attack;
    private float attackTimer;

    public int bonusExp;
    private bool oneDead;
    private GameObject gold_1;
    private GameObject gold_2;
    private GameObject gold_3;
    private float goldSpeed = 20;
    public GameObject gold;
    private bool timer;
    private float time;
    public float timerDead;
    public AudioClip deadSound;
    public GameObject deadEffect;
    public Transform deadEffectSpawn;

    void Start ()
    {
		
	}
	
	
	void Update ()
    {

        // Direction flips only when a bound is crossed. At or left of leftPoint the enemy turns
        // right, and at or right of rightPoint it turns left; between them it keeps its course. If
        // both tests hold, the right-point test wins because it runs second.
        leftDistance = enemy.transform.position.x - leftPoint.transform.position.x;
        rightDistance = enemy.transform.position.x - rightPoint.transform.position.x;

        if (leftDistance <= 0)
        {
            movingLeft = false;
        }

        if (rightDistance >= 0)
        {
            movingLeft = true;
        }

        // Runs once because of oneDead. Clearing agr here also stops the aggro block below from
        // setting Run again, since OnTriggerStay2D needs positive health to re-arm it.
        if (enemy.GetComponent<EnemyStats>().Health <= 0 && !oneDead)
        {
            agr = false;
            if (mainPartEnemy == null)
            {
                enemy.GetComponent<Animator>().SetBool("Walk", false);
                enemy.GetComponent<Animator>().SetBool("Run", false);
                enemy.GetComponent<Animator>().SetBool("Dead", true);
            }

            if (mainPartEnemy != null)
            {
                mainPartEnemy.GetComponent<Animator>().SetBool("Walk", false);
                mainPartEnemy.GetComponent<Animator>().SetBool("Run", false);
                mainPartEnemy.GetComponent<Animator>().SetBool("Dead", true);
            }

            enemy.GetComponent<BoxCollider2D>().enabled = false;
            hero.GetComponent<HeroStats>().currentExp += bonusExp;
            gold_1 = Instantiate(gold, enemy.transform.position, Quaternion.identity);
            gold_2 = Instantiate(gold, enemy.transform.position, Quaternion.identity);
            gold_3 = Instantiate(gold, enemy.transform.position, Quaternion.identity);
            gold_1.GetComponent<GetGold>().hero = hero;
            gold_2.GetComponent<GetGold>().hero = hero;
            gold_3.GetComponent<GetGold>().hero = hero;
            enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);
            if (deadEffect != null)
            {
                Instantiate(deadEffect, deadEffectSpawn.position, Quaternion.identity);
            }
            timer = true;
            oneDead = true;
        }

        if (timer)
        {
            // Gold scatter: gold_1 moves along this object's right, gold_2 moves the other way and
            // gold_3 stays. The speed falls by 1.5 each frame from 20, so movement stops after 14
            // frames.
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

            time = time + Time.deltaTime;
            if (time >= timerDead)
            {
                // Both the enemy body and this controller object are removed; the gold pickups
                // remain.
                Destroy(this.enemy);
                Destroy(this.gameObject);
            }
        }

        if (agr)
        {
            if (mainPartEnemy == null)
            {
                enemy.GetComponent<Animator>().SetBool("Walk", false);
                enemy.GetComponent<Animator>().SetBool("Run", true);
            }


            if (mainPartEnemy != null)
            {
                mainPartEnemy.GetComponent<Animator>().SetBool("Walk", false);
                mainPartEnemy.GetComponent<Animator>().SetBool("Run", true);
            }


            // Example: with agrDuration 3, the enemy runs for 3 s and then walks. OnTriggerStay2D
            // re-arms aggro on the next frame if the hero is still inside the trigger.
            agrTimer = agrTimer + Time.deltaTime;

            if (agrTimer >= agrDuration)
            {
                agrTimer = 0f;
                agr = false;

                if (mainPartEnemy == null)
                {
                    enemy.GetComponent<Animator>().SetBool("Run", false);
                    enemy.GetComponent<Animator>().SetBool("Walk", true);
                }

                if (mainPartEnemy != null)
                {
                    mainPartEnemy.GetComponent<Animator>().SetBool("Run", false);
                    mainPartEnemy.GetComponent<Animator>().SetBool("Walk", true);
                }
            }

            // An attack needs the hero strictly within AttackingRange on x, on either side. With
            // AttackingRange 2, a hero 1.5 units to the left (range -1.5) starts one, but a hero
            // exactly 2 units away does not. This check is reached only while aggro is active, and
            // starting an attack ends aggro.
            if (Attacking)
            {
                range = hero.transform.position.x - enemy.transform.position.x;

                if (range < AttackingRange &&
                    range > -AttackingRange && attack == false)
                {
                    agrTimer = 0f;
                    agr = false;
                    attack = true;
                }
            }


        }


        // The attack lasts AttackAnimationTime and then returns to walking. FixedUpdate holds the
        // enemy still during the attack only when Attacking is set.
        if (attack)
        {

            enemy.GetComponent<Animator>().SetBool("Walk", false);
            enemy.GetComponent<Animator>().SetBool("Run", false);
            enemy.GetComponent<Animator>().SetBool("Attack", true);
            attackTimer = attackTimer + Time.deltaTime;

            if (attackTimer >= AttackAnimationTime)
            {
                enemy.GetComponent<Animator>().SetBool("Attack", false);
                enemy.GetComponent<Animator>().SetBool("Walk", true);
                attackTimer = 0;
                attack = false;
            }
        }
    }

    /// <summary>
    /// Every branch moves along -right, so the facing decides the world direction: yaw 0 gives -x
    /// and yaw 180 gives +x. The rotation is applied after the move, so the step right after a flip
    /// still follows the old facing. Dead enemies do not move, and with Attacking set they also
    /// stand still during an attack.
    /// </summary>
    void FixedUpdate ()
    {

        if (!Attacking)
        {
            if (movingLeft == true && enemy.GetComponent<EnemyStats>().Health > 0)
            {
                if (agr == false)
                {
                    enemy.transform.position += enemy.transform.right * -speed * Time.fixedDeltaTime;
                }

                // agrSpeed replaces speed while aggro is active.
                if (agr == true)
                {
                    enemy.transform.position += enemy.transform.right * -agrSpeed * Time.fixedDeltaTime;
                }

                enemy.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            if (movingLeft == false && enemy.GetComponent<EnemyStats>().Health > 0)
            {
                if (agr == false)
                {
                    enemy.transform.position += enemy.transform.right * -speed * Time.fixedDeltaTime;
                }

                if (agr == true)
                {
                    enemy.transform.position += enemy.transform.right * -agrSpeed * Time.fixedDeltaTime;
                }
                enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }

        if (Attacking)
        {

            if (movingLeft == true && enemy.GetComponent<EnemyStats>().Health > 0 && attack == false)
            {
                if (agr == false)
                {
                    enemy.transform.position += enemy.transform.right * -speed * Time.fixedDeltaTime;
                }

                if (agr == true)
                {
                    enemy.transform.position += enemy.transform.right * -agrSpeed * Time.fixedDeltaTime;
                }

                enemy.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            if (movingLeft == false && enemy.GetComponent<EnemyStats>().Health > 0 && attack == false)
            {
                if (agr == false)
                {
                    enemy.transform.position += enemy.transform.right * -speed * Time.fixedDeltaTime;
                }

                if (agr == true)
                {
                    enemy.transform.position += enemy.transform.right * -agrSpeed * Time.fixedDeltaTime;
                }
                enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }


    }

    /// <summary>
    /// Aggro starts on any frame the hero stays in the trigger while the enemy lives and it is not
    /// already active, so it re-arms after timing out and the sound plays again.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player" && agr == false && enemy.GetComponent<EnemyStats>().Health > 0)
        {
            agr = true;
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(agrSound);
        }
    }

}
