/*
 * Drops the linked spike when the player enters, by raising its gravity scale to 20.
 */
using UnityEngine;

public class CeilingTrigger : MonoBehaviour {

	public GameObject spike;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player") {
			spike.GetComponent<Rigidbody2D>().gravityScale = 20;
		}
	}
}
