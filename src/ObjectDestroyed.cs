using UnityEngine;

/// <summary>
/// Destroys this object LifeTime seconds after TimerOn becomes true; the timer pauses while TimerOn
/// is false.
/// </summary>
public class ObjectDestroyed : MonoBehaviour
{

    public float LifeTime;
    private float TimerDestroyed;
    public bool TimerOn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (TimerOn)
        {
            TimerDestroyed += Time.deltaTime;
            if (TimerDestroyed >= LifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
