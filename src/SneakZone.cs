using UnityEngine;

public class SneakZone : MonoBehaviour
{
    public GameObject Hero;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The flag is set again every physics step while the player is inside the zone.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            Hero.GetComponent<HeroController>().sneakZone = true;
        }
    }

    private void OnTriggerExit2D(Collider2D colExit)
    {
        if(colExit.tag == "Player")
        {
            Hero.GetComponent<HeroController>().sneakZone = false;
            // Leaving the zone also ends sneaking.
            Hero.GetComponent<HeroController>().sneak = false;
        }
    }
}
