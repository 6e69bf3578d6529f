/*
 * Handles one ice thorn's contacts. Enemies and enemy parts lose HeroMagic.IceThornDamage health
 * and get a floating damage text, boxes and missiles are destroyed, and each of these hits plays
 * the hero's damageSound. Each hit then turns off the thorn's BoxCollider2D, so later contacts
 * stop registering.
 */
using UnityEngine;

public class IceThornDamage : MonoBehaviour
{
    /// <summary>
    /// Assigned by IceThornSpawning right after instantiation; damage, sound and camera are all
    /// read through it.
    /// </summary>
    public GameObject hero;
    private void OnTriggerEnter2D(Collider2D col)
    {
         if (col.tag == "Enemy")
                {
                     col.GetComponent<EnemyStats>().Health -= hero.GetComponent<HeroMagic>().IceThornDamage;
             hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
            // The text prefab spawns at the enemy's textSpawn, parented to its parent; e.g.
            // IceThornDamage 15 shows "-15".
            var TEXT = Instantiate(col.GetComponent<EnemyStats>().text, col.GetComponent<EnemyStats>().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyStats>().textSpawn.transform.parent);
                    TEXT.text = "-" + hero.GetComponent<HeroMagic>().IceThornDamage;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            
        // Enemy parts forward damage to their owning enemy through EnemyParts.enemy.
        if (col.tag == "EnemyPart")
        {
            col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().Health -= hero.GetComponent<HeroMagic>().IceThornDamage;
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
            var TEXT = Instantiate(col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().text, col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().textSpawn.transform.parent);
            TEXT.text = "-" + hero.GetComponent<HeroMagic>().IceThornDamage;
            GetComponent<BoxCollider2D>().enabled = false;
        }
        // Boxes are destroyed outright, with no damage value or text.
        if (col.tag == "Box")
        {
            col.GetComponent<boxDestr>().destr();
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
            GetComponent<BoxCollider2D>().enabled = false;
        }
        // Missiles are destroyed through their own destr method.
        if (col.gameObject.tag == "Missle")
        {
            col.gameObject.GetComponent<EnemyMissle>().destr();
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
