/*
 * Stores one enemy GameObject reference and has no behavior of its own.
 */
using UnityEngine;

public class EnemyParts : MonoBehaviour {

    public GameObject enemy;
}
