using UnityEngine;

/// <summary>
/// When the player enters, sets one of three tilt bools on the cart's Animator and clears the other
/// two. It can also give the cart a new speed.
/// </summary>
public class cartRotateTrigger : MonoBehaviour
{

    public GameObject cart;
    public float speed;
    public bool rotate_0;
    public bool rotate_Minus25;
    public bool rotate_25;

    void OnTriggerEnter2D(Collider2D col)
    {
        // The three checks are independent. If several flags are set, each branch clears the
        // others, so the last match, 25, is the one left true.
        if (col.tag == "Player" && rotate_0)
        {
            cart.GetComponent<Animator>().SetBool("0", true);
            cart.GetComponent<Animator>().SetBool("25", false);
            cart.GetComponent<Animator>().SetBool("-25", false);
            // A speed of zero or less keeps the cart's current speed, so a trigger can change the
            // tilt without changing the pace.
            if (speed > 0)
            {
                cart.GetComponent<cartController>().speed = speed;
            }
        }

        if (col.tag == "Player" && rotate_Minus25)
        {
            cart.GetComponent<Animator>().SetBool("-25", true);
            cart.GetComponent<Animator>().SetBool("25", false);
            cart.GetComponent<Animator>().SetBool("0", false);
            if (speed > 0)
            {
                cart.GetComponent<cartController>().speed = speed;
            }
        }

        if (col.tag == "Player" && rotate_25)
        {
            cart.GetComponent<Animator>().SetBool("25", true);
            cart.GetComponent<Animator>().SetBool("-25", false);
            cart.GetComponent<Animator>().SetBool("0", false);
            if (speed > 0)
            {
                cart.GetComponent<cartController>().speed = speed;
            }
        }
    }
}
