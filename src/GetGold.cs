/*
 * Handles a pickup that the player collects by touching it: gold adds one to the hero's gold, and
 * a health or mana potion restores a fifth of the matching maximum. Each effect also may play a
 * pickup sound through the camera's SoundPlay, then destroys the pickup. The gold, healthPotion
 * and ManaPotion flags choose which effects the object gives.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetGold : MonoBehaviour {
    public GameObject hero;
    public bool gold;
    public bool healthPotion;
    public Text healthText;
    public bool ManaPotion;
    public Text ManaText;
    public AudioClip getSound;
    /// <summary>
    /// Set once an effect applies; Destroy only takes effect at frame end, so this stops later
    /// branches in the same call, and any further triggers, from applying again.
    /// </summary>
    bool one;

	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && gold == true && one == false)
        {
            hero.GetComponent<HeroStats>().gold++;
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(getSound);
            }
            Destroy(this.gameObject);
            one = true;
        }
        // Taken only while health is below maxHealth; at full health the potion stays in the
        // scene.
        if (col.tag == "Player" && healthPotion == true && hero.GetComponent<HeroStats>().health < hero.GetComponent<HeroStats>().maxHealth && one == false)
        {
            // Adds 20% of maxHealth, e.g. maxHealth 150 gives 150 / 100 * 20 = 30.
            hero.GetComponent<HeroStats>().health += ((hero.GetComponent<HeroStats>().maxHealth / 100f) * 20f);
            Text clone;
            clone = Instantiate(healthText, hero.GetComponent<HeroController>().textSpawn.transform.position, Quaternion.identity, hero.GetComponent<HeroController>().textSpawn.transform.parent);
            clone.text = "+" + ((hero.GetComponent<HeroStats>().maxHealth / 100f) * 20f);
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(getSound);
            }
            Destroy(this.gameObject);
            one = true;
        }
        // Same as the health branch, using mana and maxMana.
        if (col.tag == "Player" && ManaPotion == true && hero.GetComponent<HeroStats>().mana < hero.GetComponent<HeroStats>().maxMana && one == false)
        {
            hero.GetComponent<HeroStats>().mana += ((hero.GetComponent<HeroStats>().maxMana / 100f) * 20f);
            Text clone;
            clone = Instantiate(ManaText, hero.GetComponent<HeroController>().textSpawn.transform.position, Quaternion.identity, hero.GetComponent<HeroController>().textSpawn.transform.parent);
            clone.text = "+" + ((hero.GetComponent<HeroStats>().maxMana / 100f) * 20f);
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(getSound);
            }
            Destroy(this.gameObject);
            one = true;
        }
    }
}
