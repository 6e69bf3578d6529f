using UnityEngine;

/// <summary>
/// Switches on the Animator after delay seconds, then turns itself off so it runs once.
/// </summary>
public class ComponentDelay : MonoBehaviour
{

    public float delay;
    float timer;
    public bool Animator;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= delay)
        {
            if (Animator)
            {
                this.GetComponent<Animator>().enabled = true;
            }
            GetComponent<ComponentDelay>().enabled = false;
        }
    }
}
