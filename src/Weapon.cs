/*
 * While the hero's attack flag is set, reacts to whatever this weapon trigger touches, choosing
 * the reaction by the other collider's tag. Enemies and enemy parts lose the hero's damage once,
 * while boxes, destroyable walls and levers run their own handlers. Missiles are replaced by their
 * destroy effect. Enemy hits also play the hero's damage sound through the camera and spawn
 * floating damage text under the enemy's text spawn parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour {

    public GameObject hero;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (hero.GetComponent<HeroController>().attack)
        {
            if (col.tag == "Enemy")
            {
                // The enemy's damageTaken flag gates the hit and is set to true right after it, so
                // overlapping colliders in one swing cost health only once; this file never sets
                // it back to false.
                if (col.GetComponent<enemyDamageTaken>().damageTaken == false)
                {
                    col.GetComponent<EnemyStats>().Health -= hero.GetComponent<HeroStats>().damage;
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
                    Text heroDamageText = Instantiate(col.GetComponent<EnemyStats>().text, col.GetComponent<EnemyStats>().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyStats>().textSpawn.transform.parent);
                    // The text is the damage with a minus prefix; for example, a damage of 15
                    // shows as "-15".
                    heroDamageText.text = "-" + hero.GetComponent<HeroStats>().damage;
                    col.GetComponent<enemyDamageTaken>().damageTaken = true;
                }
            }
            if (col.tag == "EnemyPart")
            {
                // A part passes the hit to its owning enemy, so the health, the text prefab and
                // the once-only flag all belong to the enemy, not to the part.
                if (col.GetComponent<EnemyParts>().enemy.GetComponent<enemyDamageTaken>().damageTaken == false)
                {
                    col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().Health -= hero.GetComponent<HeroStats>().damage;
                    hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
                    Text heroDamageText = Instantiate(col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().text, col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().textSpawn.transform.position, Quaternion.identity, col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().textSpawn.transform.parent);
                    heroDamageText.text = "-" + hero.GetComponent<HeroStats>().damage;
                    col.GetComponent<EnemyParts>().enemy.GetComponent<enemyDamageTaken>().damageTaken = true;
                }
            }
            if (col.tag == "Box")
            {
                col.GetComponent<boxDestr>().destr();
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
            }
            if (col.tag == "Missle")
            {
                // The effect spawns at the missile's position and rotation before the missile is
                // destroyed, and the sound played is the missile's own clip rather than the hero's
                // damage sound.
                Instantiate(col.GetComponent<EnemyMissle>().destroyObject, col.transform.position, col.transform.rotation);
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(col.GetComponent<EnemyMissle>().soundDestroy);
                Destroy(col.gameObject);

            }
            if (col.tag == "DestroingWall")
            {
                hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroController>().damageSound);
                col.GetComponent<DestroyWall>().Destroy();
            }
            if (col.tag == "Lever")
            {
                col.GetComponent<Levers>().activeLever();
                // The Active animator parameter is set after activeLever runs and is never reset
                // here.
                col.GetComponent<Animator>().SetBool("Active", true);
           }

        }
    }
}
