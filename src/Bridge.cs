/*
 * When the player enters this trigger, brakeEarth picks one of two outcomes. With it off, the
 * bridge's Rigidbody2D gravity scale is raised to 30 so the bridge falls under physics. With it
 * on, the effect prefab spawns at eight marker positions, a sound plays through the camera's
 * SoundPlay, and the bridge object is deactivated.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

    public GameObject bridg;

    public bool brakeEarth;

    public GameObject cam;

    public AudioClip effectSound;

    public GameObject effect;
    public Transform effect_1;
    public Transform effect_2;
    public Transform effect_3;
    public Transform effect_4;
    public Transform effect_5;
    public Transform effect_6;
    public Transform effect_7;
    public Transform effect_8;

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Player" && !brakeEarth)
        {

            // Nothing resets this scale, so the bridge keeps falling after the player leaves the
            // trigger.
            bridg.GetComponent<Rigidbody2D>().gravityScale = 30;

        }

        if (col.tag == "Player" && brakeEarth) {

            Instantiate(effect, effect_1.position, Quaternion.identity);
            Instantiate(effect, effect_2.position, Quaternion.identity);
            Instantiate(effect, effect_3.position, Quaternion.identity);
            Instantiate(effect, effect_4.position, Quaternion.identity);
            Instantiate(effect, effect_5.position, Quaternion.identity);
            Instantiate(effect, effect_6.position, Quaternion.identity);
            Instantiate(effect, effect_7.position, Quaternion.identity);
            Instantiate(effect, effect_8.position, Quaternion.identity);

            cam.GetComponent<SoundPlay>().play(effectSound);

            bridg.SetActive(false);

        }

    }

}
