/*
 * On the player's first entry, starts the gate animator and stops the cobra's walking; the one
 * flag makes later entries do nothing.
 */
using UnityEngine;

public class CobraActive : MonoBehaviour {

	public GameObject gate;
	bool one;
	public GameObject cobra;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player" && one == false) {
			gate.GetComponent<Animator>().enabled = true;
			if (cobra != null) {
				cobra.GetComponent<CobraController>().move = false;
			}
			one = true;
		}
	}
}
