/*
 * Shared by levers and their gate: an activated lever adds one to its gate's currentLevers and
 * plays a sound through the hero's camera, and the gate, whose own gate field is empty, destroys
 * itself once currentLevers reaches maxLevers.
 */
using UnityEngine;

public class Levers : MonoBehaviour
{
    public GameObject hero;


    [Header("ДЛЯ РЫЧАГА")]
    public GameObject gate;
    public AudioClip leverActive;
    bool active;

    [Header("ВОРОТА")]
    public int currentLevers;
    public int maxLevers;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (gate == null && currentLevers >= maxLevers)
        {
            Destroy(gameObject);
        }
    }

    public void activeLever()
    {
        // active makes each lever count only once.
        if (!active)
        {
            gate.GetComponent<Levers>().currentLevers += 1;
            hero.GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(leverActive);
            active = true;
        }
    }
}
