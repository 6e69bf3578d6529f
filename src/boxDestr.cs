/*
 * Breaks a box when destr is called: it hides the box, spawns a debris object, counts the box,
 * awards experience, and rolls 1 to 100 to drop two gold, three gold, or, from 76 up, four gold or
 * a potion. Update then slides the spawned gold sideways at a shrinking speed. If the hero stands
 * on the box, Update clears the hero's grounded flags after a quarter second. It destroys the box
 * after one second. The d flag lets destr drop loot only once, and timer keeps Update idle until
 * then.
 */
using UnityEngine;

public class boxDestr : MonoBehaviour {

    public GameObject hero;
    public GameObject Destroyed;
    public GameObject gold;
    public GameObject potionHP;
    public GameObject potionMP;
    private bool potionInst;
    public GameObject wallColl;
    public GameObject groundColl;
    public AudioClip destrSound;
    bool timer;
    public float time;
    public GameObject gold_1;
    public GameObject gold_2;
    public GameObject gold_3;
    public GameObject gold_4;
    private float speed = 20;
    /// <summary>
    /// The roll from destr, in 1 to 100; Update reads the same ranges to choose which gold objects
    /// to move.
    /// </summary>
    int random;
    bool d;
    bool one;

    private void Update()
    {
        if (timer)
        {
            // Two coins move apart. Speed drops by 4 per frame, going 20, 16, 12, 8, 4 and then 0,
            // so they drift for five frames.
            if (random >= 1 && random < 51)
            {
                if (gold_1 != null)
                {
                    // Distance per frame uses Time.fixedDeltaTime, so each frame moves the same
                    // amount whatever the frame rate.
                    gold_1.transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
                if (gold_2 != null)
                {
                    gold_2.transform.position += transform.right * -speed * Time.fixedDeltaTime;
                }
                if (speed > 0)
                {
                    speed -= 20 * 0.2f;
                }
            }
            // Only gold_1 and gold_2 move here, so gold_3 stays at the box. Speed drops by 1.5 per
            // frame and is clamped at 0: 20, 18.5 and so on down to 0.5, which is fourteen moving
            // frames.
            if (random >= 51 && random < 76)
            {
                if (gold_1 != null)
                {
                    gold_1.transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
                if (gold_2 != null)
                {
                    gold_2.transform.position += transform.right * -speed * Time.fixedDeltaTime;
                }
                if (speed > 0)
                {
                    speed = Mathf.Max(speed - 20 * 0.075f, 0);
                }
            }
            // gold_3 and gold_4 move at half speed, so four coins spread to two distances. Speed
            // drops by 2 per frame, from 20 to 0 in about ten frames. The null checks matter here
            // because this roll may have dropped a potion instead of gold; they also skip coins
            // already destroyed, since Unity treats destroyed objects as equal to null.
            if (random >= 76)
            {
                if (gold_1 != null)
                {
                    gold_1.transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
                if (gold_2 != null)
                {
                    gold_2.transform.position += transform.right * -speed * Time.fixedDeltaTime;
                }
                if (gold_3 != null)
                {
                    gold_3.transform.position += transform.right * speed / 2 * Time.fixedDeltaTime;
                }
                if (gold_4 != null)
                {
                    gold_4.transform.position += transform.right * -speed / 2 * Time.fixedDeltaTime;
                }
                if (speed > 0)
                {
                    speed -= 20 * 0.1f;
                }
            }

            time += Time.deltaTime;
            // The one flag limits this to a single reset, and it fires only if the hero is on box
            // ground at that moment, so a hero resting on the vanished box stops counting as
            // grounded.
            if (time >= 0.25f && !one && hero.GetComponent<HeroController>().OnBoxGround)
            {
                hero.GetComponent<HeroController>().OnGround = false;
                hero.GetComponent<HeroController>().OnBoxGround = false;
                one = true;
            }
            // time starts from its inspector value, so a nonzero start shortens the one-second
            // lifetime.
            if (time >= 1)
            {
                Destroy(gameObject);
            }
        }
    }

    public void destr()
    {
        Instantiate(Destroyed, transform.position, Quaternion.identity);
        wallColl.SetActive(false);
        groundColl.SetActive(false);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        // Random.Range with int arguments excludes the upper bound, so 101 gives rolls 1 through
        // 100: 50% two gold, 25% three gold and 25% the high branch. The roll comes before the d
        // check, so a repeated call rolls again for Update without spawning new drops.
        random = Random.Range(1, 100 + 1);
        if (!d)
        {
            hero.GetComponent<HeroController>().levelComp.GetComponent<LevelComplete>().boxes++;
            hero.GetComponent<HeroStats>().currentExp += 2;
            if (random >= 1 && random < 51)
            {
                gold_1 = Instantiate(gold, transform.position, Quaternion.identity);
                gold_2 = Instantiate(gold, transform.position, Quaternion.identity);
                gold_1.GetComponent<GetGold>().hero = hero;
                gold_2.GetComponent<GetGold>().hero = hero;
            }
            if (random >= 51 && random < 76)
            {
                gold_1 = Instantiate(gold, transform.position, Quaternion.identity);
                gold_2 = Instantiate(gold, transform.position, Quaternion.identity);
                gold_3 = Instantiate(gold, transform.position, Quaternion.identity);
                gold_1.GetComponent<GetGold>().hero = hero;
                gold_2.GetComponent<GetGold>().hero = hero;
                gold_3.GetComponent<GetGold>().hero = hero;
            }
            if (random >= 76)
            {
                // Four gold drop only when health and mana are both full; otherwise a potion drops
                // instead.
                if (hero.GetComponent<HeroStats>().health >= hero.GetComponent<HeroStats>().maxHealth && hero.GetComponent<HeroStats>().mana >= hero.GetComponent<HeroStats>().maxMana)
                {
                    gold_1 = Instantiate(gold, transform.position, Quaternion.identity);
                    gold_2 = Instantiate(gold, transform.position, Quaternion.identity);
                    gold_3 = Instantiate(gold, transform.position, Quaternion.identity);
                    gold_4 = Instantiate(gold, transform.position, Quaternion.identity);
                    gold_1.GetComponent<GetGold>().hero = hero;
                    gold_2.GetComponent<GetGold>().hero = hero;
                    gold_3.GetComponent<GetGold>().hero = hero;
                    gold_4.GetComponent<GetGold>().hero = hero;
                }
                // The health potion comes first, and potionInst then blocks the mana potion, so at
                // most one potion drops.
                if (hero.GetComponent<HeroStats>().health < hero.GetComponent<HeroStats>().maxHealth && !potionInst)
                {
                    GameObject p = Instantiate(potionHP, transform.position, Quaternion.identity);
                    p.GetComponent<GetGold>().hero = hero;
                    potionInst = true;
                }
                if (hero.GetComponent<HeroStats>().mana < hero.GetComponent<HeroStats>().maxMana && !potionInst)
                {
                    GameObject p = Instantiate(potionMP, transform.position, Quaternion.identity);
                    p.GetComponent<GetGold>().hero = hero;
                    potionInst = true;
                }
            }
            // The sound plays only when the saved gameSound setting is 1; a missing key reads as 0
            // and stays silent.
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(destrSound);
            }
            // Setting timer starts Update's coin movement and countdown, and d blocks any further
            // drops.
            timer = true;
            d = true;
        }
    }
}
