/*
 * Moves the hero and its camera to preset positions when the player enters this trigger, choosing
 * one of three branches by the fourlevel and fivelevel flags. Only the fivelevel branch turns on
 * the sky object, and the fourlevel branch turns camera following off instead of on.
 */
using UnityEngine;

public class BossRushTeleport : MonoBehaviour {

    public GameObject hero;
    public GameObject leftPoint;
    public GameObject rightPoint;
    public Transform nextPlaceHeroPosition;
    public Transform nextPlaceCamPosition;
    public Transform nextPlaceLeftPointPosition;
    public Transform nextPlaceRightPointPosition;
    public bool fourlevel;
    public GameObject sky;
    public bool fivelevel;
    
	
    private void OnTriggerEnter2D(Collider2D col)
    {
        // With neither flag set, the hero, the camera and both boundary points move to their next
        // places, and then camera following resumes.
        if(col.tag == "Player" && !fourlevel && !fivelevel)
        {
            hero.transform.position = nextPlaceHeroPosition.position;
            hero.GetComponent<HeroController>().cam.transform.position = nextPlaceCamPosition.position;
            leftPoint.transform.position = nextPlaceLeftPointPosition.position;
            rightPoint.transform.position = nextPlaceRightPointPosition.position;
            hero.GetComponent<HeroController>().CamFollow = true;
        }
        if(col.tag == "Player" && fourlevel)
        {
            // Following is turned off before the move, so the camera stays where it is placed. If
            // both flags are set, the fivelevel branch below runs afterwards and turns following
            // back on.
            hero.GetComponent<HeroController>().CamFollow = false;
            hero.transform.position = nextPlaceHeroPosition.position;
            hero.GetComponent<HeroController>().cam.transform.position = nextPlaceCamPosition.position;
        }
        if (col.tag == "Player" && fivelevel)
        {
            sky.SetActive(true);
            hero.transform.position = nextPlaceHeroPosition.position;
            hero.GetComponent<HeroController>().cam.transform.position = nextPlaceCamPosition.position;
            leftPoint.transform.position = nextPlaceLeftPointPosition.position;
            rightPoint.transform.position = nextPlaceRightPointPosition.position;
            hero.GetComponent<HeroController>().CamFollow = true;
        }
    }

    
}
