/*
 * Shows the text while the player is inside this trigger and hides it again when they leave.
 */
using UnityEngine;
using UnityEngine.UI;

public class learn : MonoBehaviour {

    public Text text;

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Player") {

            text.gameObject.SetActive(true);
        
        }

    }

    void OnTriggerExit2D(Collider2D col)
    {

        if (col.tag == "Player")
        {

            text.gameObject.SetActive(false);

        }

    }

}
