/*
 * Moves the cobra along this object's right axis each physics step while move is set, and returns
 * it to the non-walking pose once move is cleared.
 */
using UnityEngine;

public class CobraController : MonoBehaviour {

	public GameObject cobra;
	public bool move;
	public float speed;

	void Update () {
		if (move == false) {
			cobra.GetComponent<Animator>().SetBool ("Walk", false);
		}
	}

	void FixedUpdate () {
		if (move) {
			cobra.transform.position += transform.right * speed * Time.fixedDeltaTime;
			cobra.GetComponent<Animator>().SetBool("Walk", true);
			GetComponent<Animator>().enabled = false;
		}
	}
}
