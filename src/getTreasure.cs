/*
 * A collectible treasure. It hides at start if the level's treasure key is saved as 1. On player
 * contact, it flags the level-complete object, shows the treasure icon, plays a sound when game
 * sound is on, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class getTreasure : MonoBehaviour {

    public GameObject cam;
    public Image treasure;
    public GameObject levelcomplet;
    public AudioClip getSound;
    public string levelNumber;

    private void Start()
    {
        if(PlayerPrefs.GetInt(levelNumber + "_treasure") == 1)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            levelcomplet.GetComponent<LevelComplete>().treasure = true;
            treasure.gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                cam.GetComponent<SoundPlay>().play(getSound);
            }
            Destroy(this.gameObject);
        }
    }
}
