/*
 * A wall that takes two Destroy() calls. The first plays the sound, activates destroy_1 and moves
 * destroyStage to 1. The second spawns destroyedEffects at whichever of the four spawn points are
 * assigned, plays the sound again and removes the wall object.
 */
using UnityEngine;

public class DestroyWall : MonoBehaviour {

    public GameObject destroy_1;

    public GameObject destroyedEffects;
    public Transform destrSpawn_1;
    public Transform destrSpawn_2;
    public Transform destrSpawn_3;
    public Transform destrSpawn_4;

    public GameObject cam;

    public AudioClip destroySound;

    public int destroyStage;
   
    void Start()
    {     
    }

    void Update()
    {    
    }

    public void Destroy()
    {

        // Stage 1 is tested before stage 0, so one call advances only one stage. In the reverse
        // order, the stage 0 branch would raise destroyStage to 1 and the stage 1 branch would
        // then fire in the same call.
        if (destroyStage == 1) {

            if(destrSpawn_1 != null) Instantiate(destroyedEffects, destrSpawn_1.position, transform.rotation);
            if(destrSpawn_2 != null) Instantiate(destroyedEffects, destrSpawn_2.position, transform.rotation);
            if(destrSpawn_3 != null) Instantiate(destroyedEffects, destrSpawn_3.position, transform.rotation);
            if (destrSpawn_4 != null) Instantiate(destroyedEffects, destrSpawn_4.position, transform.rotation);
            
            cam.GetComponent<SoundPlay>().play(destroySound);

            Destroy(gameObject);

        }

        if (destroyStage == 0) {

            cam.GetComponent<SoundPlay>().play(destroySound);
            destroy_1.SetActive(true);
            destroyStage += 1;

        }

    }

}
