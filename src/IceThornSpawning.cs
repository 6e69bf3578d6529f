/*
 * Spawns an ice thorn at its own position every pereodicSpawn seconds, giving each one the hero
 * reference. It destroys itself on touching a wall, an enemy or an enemy part, on leaving ground,
 * or when it has not yet touched ground.
 */
using UnityEngine;

public class IceThornSpawning : MonoBehaviour
{
   public GameObject hero;
   public GameObject IcoThorn;
   float spawnTimer;
   public float pereodicSpawn;
   public AudioClip spawnSound;

    /// <summary>
    /// Set by OnTriggerStay2D on contact with Ground and never cleared here.
    /// </summary>
    private bool OnGround;

    // Update is called once per frame
    void Update()
    {
        spawnTimer += Time.deltaTime;
        if(spawnTimer >= pereodicSpawn)
        {
            GameObject ico = Instantiate(IcoThorn, gameObject.transform.position, transform.rotation);
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(spawnSound);
            ico.GetComponent<IceThornDamage>().hero = hero;
            spawnTimer = 0;
            // A spawner that spawned a thorn without ever touching ground stops after that thorn.
            if(OnGround == false)
            {
                Destroy(gameObject);
            }
        }
        // Grace period: without ground contact, the spawner is destroyed once 0.05 s pass in the
        // first spawn interval.
        if(spawnTimer >= 0.05f && OnGround == false)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Wall" || col.tag == "Enemy" || col.tag == "EnemyPart")
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Leaving the ground ends the spawner.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            OnGround = true;
        }
    }
}
