/*
 * A simpler patrol enemy that lives on the same object as its EnemyStats and Animator and walks
 * between leftPoint and rightPoint in FixedUpdate. On death it plays the Dead animation, grants
 * experience, scatters three gold pickups and destroys itself after timerDead seconds.
 */
using UnityEngine;

public class WalkEnemy : MonoBehaviour
{

    public GameObject hero;

    public bool movingLeft = true;

    public Transform leftPoint;
    private float leftDistance;
    public Transform rightPoint;
    private float rightDistance;

    public float speed;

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

    void Start()
    {

    }


    void Update()
    {

        // Same bound rule as WalkAgrEnemy: the direction flips only when x reaches or passes a
        // point, and the right-point test wins when both hold.
        leftDistance = transform.position.x - leftPoint.transform.position.x;
        rightDistance = transform.position.x - rightPoint.transform.position.x;

        if (leftDistance <= 0)
        {
            movingLeft = false;
        }

        if (rightDistance >= 0)
        {
            movingLeft = true;
        }

        // oneDead limits the payout of experience, sound and gold to a single frame.
        if (GetComponent<EnemyStats>().Health <= 0 && !oneDead)
        {

            GetComponent<Animator>().SetBool("Dead", true);

            GetComponent<BoxCollider2D>().enabled = false;
            hero.GetComponent<HeroStats>().currentExp += bonusExp;
            GetComponent<EnemyStats>().hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(deadSound);
            gold_1 = Instantiate(gold, transform.position, Quaternion.identity);
            gold_2 = Instantiate(gold, transform.position, Quaternion.identity);
            gold_3 = Instantiate(gold, transform.position, Quaternion.identity);
            gold_1.GetComponent<GetGold>().hero = hero;
            gold_2.GetComponent<GetGold>().hero = hero;
            gold_3.GetComponent<GetGold>().hero = hero;
            timer = true;
            oneDead = true;
        }

        // Gold scatter as in the other enemies. The speed drops 1.5 per frame from 20, so the two
        // moving pickups stop after 14 frames.
        if (timer)
        {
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

            time += Time.deltaTime;
            if (time >= timerDead)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void FixedUpdate()
    {

        // Moves along +right, with the facing choosing the direction: yaw 180 while moving left
        // makes right point to -x, and yaw 0 moves toward +x. This sign convention is the reverse
        // of WalkAgrEnemy's, which moves along -right.
        if (movingLeft == true && GetComponent<EnemyStats>().Health > 0)
        {
            transform.position += transform.right * speed * Time.fixedDeltaTime;
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        if (movingLeft == false && GetComponent<EnemyStats>().Health > 0)
        {
            transform.position += transform.right * speed * Time.fixedDeltaTime;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }




    }

}
