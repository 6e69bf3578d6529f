/*
 * A projectile that, when it touches the player, either applies one of three hit effects or spends
 * the hero's magic shield, and then removes itself. It can also break against level geometry,
 * chosen by its ceiling and grounded flags. Start scales the damage once by the stored difficulty.
 * OnTriggerEnter2D checks the touched hero's state before dealing any damage. The hero and enemy
 * fields must be set before the first collision, which StandFiringEnemy does right after spawning
 * the missile. Every removal path spawns destroyObject, plays soundDestroy through the hero's
 * camera and sets dam.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyMissle : MonoBehaviour {

    public GameObject hero;
    public GameObject enemy;
    public float missleDamage;
    /// <summary>
    /// Set on the first hit or removal. It blocks a second damage pass from trigger calls that
    /// arrive before the deferred Destroy takes effect.
    /// </summary>
    private bool dam;

    public MissleType type;
    public GameObject destroyObject;

    public AudioClip soundDestroy;

    /// <summary>
    /// Damage only hurts. SpiderwebDisabled and Freezing also put the hero into the disabled state,
    /// and differ only in the DisabledType animator value (0 or 1).
    /// </summary>
    public enum MissleType { Damage, SpiderwebDisabled, Freezing };

    public bool ceiling;
    public bool grounded;




    void Start () {

        // Difficulty 1 halves the damage and difficulty 3 doubles it, each rounded to a whole
        // number, so 15 becomes 8 or 30. Any other stored value leaves the damage as set,
        // including the 0 that GetInt returns when the key is absent.
        if (PlayerPrefs.GetInt("difLvl") == 1)
        {
            missleDamage = missleDamage / 2;
            missleDamage = Mathf.RoundToInt(missleDamage);

        }

        if (PlayerPrefs.GetInt("difLvl") == 3)
        {
            missleDamage = missleDamage * 2;
            missleDamage = Mathf.RoundToInt(missleDamage);

        }

    }

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.tag == "Player" )
        {
            // A hit lands only if the hero is not already hurt, not on hurt cooldown, not
            // flashing, dashing, dead or shielded, and this missile has not hit yet. The shielded
            // case is handled separately below.
            if ( !col.GetComponent<HeroController>().DamageTaken && !col.GetComponent<HeroController>().DamageTakenCooldown
                && !col.GetComponent<HeroMagic>().flash && !col.GetComponent<HeroMagic>().dash
                && !col.GetComponent<HeroController>().Dead && !col.GetComponent<HeroMagic>().MagicShield && !dam)
            {
                if (type == MissleType.Damage)
                {
                    // The state checks read the collider's components, but the damage, text and
                    // sounds go through the hero field, so both must refer to the same object.
                    hero.GetComponent<HeroStats>().health = hero.GetComponent<HeroStats>().health - missleDamage;
                    // A floating "-N" text is spawned at textSpawn, under textSpawn's parent.
                    Text text2 = Instantiate(hero.GetComponent<HeroController>().text, hero.GetComponent<HeroController>().textSpawn.transform.position, Quaternion.identity, hero.GetComponent<HeroController>().textSpawn.transform.parent);
                    text2.text = "-" + missleDamage;
                    Instantiate(destroyObject, transform.position, transform.rotation);
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageTakenSound);
                    // enemyDT records which enemy fired the missile.
                    hero.GetComponent<HeroController>().DamageTaken = true;
                    hero.GetComponent<HeroController>().enemyDT = enemy;
                    dam = true;
                    Destroy(gameObject);

                }

                if (type == MissleType.SpiderwebDisabled)
                {
                    hero.GetComponent<HeroStats>().health = hero.GetComponent<HeroStats>().health - missleDamage;
                    Text text2 = Instantiate(hero.GetComponent<HeroController>().text, hero.GetComponent<HeroController>().textSpawn.transform.position, Quaternion.identity, hero.GetComponent<HeroController>().textSpawn.transform.parent);
                    text2.text = "-" + missleDamage;
                    Instantiate(destroyObject, transform.position, transform.rotation);
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageTakenSound);

                    // This check must come before the one that disables the hero. An already
                    // disabled hero is hurt again and gets numberOfDisabledClicks set to 3, while
                    // a free hero is only disabled, with the count reset to 0. Reversing the two
                    // blocks would run both of them in a single hit.
                    if (hero.GetComponent<HeroController>().disabled)
                    {
                        hero.GetComponent<HeroController>().DamageTaken = true;
                        hero.GetComponent<HeroController>().enemyDT = enemy;
                        hero.GetComponent<HeroController>().numberOfDisabledClicks = 3;

                    }

                    if (!hero.GetComponent<HeroController>().disabled)
                    {
                        hero.GetComponent<HeroController>().disabled = true;
                        hero.GetComponent<Animator>().SetFloat("DisabledType", 0);
                        hero.GetComponent<HeroController>().numberOfDisabledClicks = 0;
                    }
                    dam = true;
                    Destroy(gameObject);
                }

                // Behaves like the spiderweb branch, except that it sets DisabledType to 1.
                if (type == MissleType.Freezing)
                {
                    hero.GetComponent<HeroStats>().health = hero.GetComponent<HeroStats>().health - missleDamage;
                    Text text2 = Instantiate(hero.GetComponent<HeroController>().text, hero.GetComponent<HeroController>().textSpawn.transform.position, Quaternion.identity, hero.GetComponent<HeroController>().textSpawn.transform.parent);
                    text2.text = "-" + missleDamage;
                    Instantiate(destroyObject, transform.position, transform.rotation);
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageTakenSound);

                    if (hero.GetComponent<HeroController>().disabled)
                    {
                        hero.GetComponent<HeroController>().DamageTaken = true;
                        hero.GetComponent<HeroController>().enemyDT = enemy;
                        hero.GetComponent<HeroController>().numberOfDisabledClicks = 3;

                    }

                    if (!hero.GetComponent<HeroController>().disabled)
                    {
                        hero.GetComponent<HeroController>().disabled = true;
                        hero.GetComponent<Animator>().SetFloat("DisabledType", 1);
                        hero.GetComponent<HeroController>().numberOfDisabledClicks = 0;
                    }
                    dam = true;
                    Destroy(gameObject);
                }

            }

            // This cannot overlap the damage branch, which requires that no shield is active. The
            // shield absorbs the hit and is switched off with its own effect and sound, and the
            // hero gets a damage cooldown instead of damage.
            if (col.GetComponent<HeroMagic>().MagicShield)
            {
                col.GetComponent<HeroMagic>().UseMagicShieldOff();
                Instantiate(col.GetComponent<HeroMagic>().MagicShieldDestroy, col.GetComponent<HeroMagic>().MagicShieldObject.transform.position, Quaternion.identity);
                col.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(col.GetComponent<HeroMagic>().MagicShieldDestroySound);
                col.GetComponent<HeroController>().DamageTakenCooldown = true;

                Instantiate(destroyObject, transform.position, transform.rotation);
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
                dam = true;
                Destroy(gameObject);
            }

        }

        // With neither flag set, the missile breaks on boxes, walls, spikes and ground. A ceiling
        // missile breaks only on ground, and a grounded one only on walls. With both flags set,
        // ground and walls both break it.
        if (ceiling == false && grounded == false)
        {
            if (col.tag == "Box" || col.tag == "Wall" || col.tag == "Spikes" || col.tag =="Ground")
            {
                destr();
            }
        }

        if(ceiling == true)
        {
            if(col.tag == "Ground")
            {
                destr();
            }
        }

        if(grounded == true)
        {
            if(col.tag == "Wall")
            {
                destr();
            }
        }

    }


    /// <summary>
    /// Public removal used by the surface checks. It matches the end of each hit branch but deals
    /// no damage.
    /// </summary>
    public void destr()
    {
        Instantiate(destroyObject, transform.position, transform.rotation);
        hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(soundDestroy);
        dam = true;
        Destroy(gameObject);
    }
}
