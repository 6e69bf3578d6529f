/*
 * Clears damageTaken whenever the hero is neither attacking nor dashing, and clears flash once the
 * hero's flash ends. Neither flag is set in this class.
 */
using UnityEngine;
using UnityEngine.UI;


public class enemyDamageTaken : MonoBehaviour {

    public bool damageTaken;

    public bool flash;

    void Start () {
		
	}
	
	
	void Update () {
		if(!GetComponent<EnemyStats>().hero.GetComponent<HeroController>().attack && !GetComponent<EnemyStats>().hero.GetComponent<HeroMagic>().dash)
        {
            damageTaken = false;
        }

        if(flash)
        {
            if(!GetComponent<EnemyStats>().hero.GetComponent<HeroMagic>().flash)
            {
                flash = false;
            }
        }

    }
}
