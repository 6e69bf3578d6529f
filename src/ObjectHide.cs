/*
 * Shows obj while a Player-tagged collider is inside this trigger and hides it again on exit; a
 * null obj is ignored.
 */
using UnityEngine;

public class ObjectHide : MonoBehaviour
{

    public GameObject obj;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && obj != null)
        {
            obj.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player" && obj != null)
        {
            obj.SetActive(false);
        }
    }
}
