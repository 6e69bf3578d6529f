/*
 * Spawns a spike at this position every spawningTime seconds and plays the spawn sound through the
 * camera that IceGhostController assigns.
 */
using UnityEngine;

public class spikesSpawn : MonoBehaviour {

	public GameObject spike;
	public float spawningTime;
	float timer;
	public GameObject cam;
	public AudioClip spawnSound;

	void Update () {
		timer += Time.deltaTime;
		if (timer >= spawningTime) {
			Instantiate(spike, transform.position, Quaternion.identity);
			cam.GetComponent<SoundPlay>().play(spawnSound);
			timer = 0;
		}
	}
}
