/*
 * Holds an enemy's damage and health and scales both once in Awake by the stored difficulty. Each
 * frame it keeps its canvas on the enemy and applies timed flame damage from the hero.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyStats : MonoBehaviour {

    public GameObject hero;
    public float damage;
    public float Health;

    public Canvas canv;

    public Text text;
    public Transform textSpawn;

    public bool flaming;
    public float flamingTimer;
    public bool OnePunch;
    public bool NoTarget;

    void Awake()
    {
        // Same rule as the missile damage: difficulty 1 halves and difficulty 3 doubles, then
        // rounds, so Health 10 becomes 5 or 20.
        if (PlayerPrefs.GetInt("difLvl") == 1)
        {
            damage =  damage/2;
            damage = Mathf.RoundToInt(damage);
            Health = Health/2;
            Health = Mathf.RoundToInt(Health);

        }

        if (PlayerPrefs.GetInt("difLvl") == 3)
        {
            damage = damage * 2;
            Health = Health*2;
            damage = Mathf.RoundToInt(damage);
            Health = Mathf.RoundToInt(Health);
        }

        // Starting at 0.5 makes the first flame tick come after half a second. Later ticks come
        // every second after the timer resets to 0.
        flamingTimer = 0.5f;
    }


    void Update () {


        canv.transform.position = transform.position;

        if (hero.GetComponent<HeroMagic>().flame && flaming && Health>0)
        {
            flamingTimer = flamingTimer + Time.deltaTime;
            if (flamingTimer >= 1)
            {
                Health = Health - hero.GetComponent<HeroMagic>().flameDamage;
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroMagic>().flameDamageSound);
                Text text = Instantiate(this.text, textSpawn.transform.position, Quaternion.identity, textSpawn.transform.parent);
                text.text = "-" + hero.GetComponent<HeroMagic>().flameDamage;
                flamingTimer = 0;
            }
        }

        // Once the hero's flame ends, flaming must be set again before burning resumes.
        // flamingTimer keeps its value here.
        if (!hero.GetComponent<HeroMagic>().flame)
        {
            flaming = false;
        }

        // Clamps negative health to 0 at the end of the frame.
        if(Health < 0)
        {
            Health = 0;
        }
    }
}
