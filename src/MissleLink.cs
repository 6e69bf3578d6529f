/*
 * Stores one missle GameObject reference and has no behavior of its own.
 */
using UnityEngine;

public class MissleLink : MonoBehaviour {

    public GameObject missle;

}
