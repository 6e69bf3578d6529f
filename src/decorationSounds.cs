/*
 * Plays a decoration sound only near the hero. Awake mutes it when gameSound is saved as 0. While
 * gameSound is 1, each frame sets full volume within 45 units of the hero and silence beyond that.
 */
using UnityEngine;

public class decorationSounds : MonoBehaviour
{

    public GameObject hero;
    private float dist;



    void Awake()
    {
        if (PlayerPrefs.HasKey("gameSound") && PlayerPrefs.GetInt("gameSound") == 0)
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }


    void Update()
    {
        dist = Vector3.Distance(hero.transform.position, transform.position);
        if (PlayerPrefs.HasKey("gameSound") && PlayerPrefs.GetInt("gameSound") == 1 && dist <= 45)
        {
            GetComponent<AudioSource>().volume = 1f;
        }
        if (PlayerPrefs.HasKey("gameSound") && PlayerPrefs.GetInt("gameSound") == 1 && dist > 45)
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }
}
