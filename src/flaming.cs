/*
 * Plays flamingSound every pereodicSound seconds while the flame object is active. It marks
 * enemies as flaming while they overlap it and clears the mark when they leave. It destroys boxes
 * it touches.
 */
using UnityEngine;

public class flaming : MonoBehaviour
{
    public GameObject hero;
    public AudioClip flamingSound;
    /// <summary>
    /// UseFlame presets this to pereodicSound, so the sound plays on the first Update after
    /// activation.
    /// </summary>
    public float soundTimer;
    public float pereodicSound;

    private void Update()
    {
        soundTimer += Time.deltaTime;
        if(soundTimer >= pereodicSound)
        {
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(flamingSound);
            soundTimer = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Enemy")
        {
            // Only the flag is set here; the enemy's own code applies any burn effect.
            col.GetComponent<EnemyStats>().flaming = true;
        }
        if(col.tag == "EnemyPart")
        {
            col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().flaming = true;
        }
        if(col.tag == "Box")
        {
            // destr and the sound are called on every physics step the box stays inside the
            // trigger.
            col.GetComponent<boxDestr>().destr();
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(hero.GetComponent<HeroMagic>().flameDamageSound);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Enemy")
        {
            // Leaving the trigger clears the flag, and enemy parts clear it on their owning enemy.
            col.GetComponent<EnemyStats>().flaming = false;
        }
        if (col.tag == "EnemyPart")
        {
            col.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().flaming = false;
        }
    }
}
