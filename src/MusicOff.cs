/*
 * Each frame mutes this AudioSource when the saved music setting is 0 and sets it to volume when
 * the setting is 1.
 */
using UnityEngine;

public class MusicOff : MonoBehaviour {
		public float volume = 0.2f;
		void Update(){
				if(PlayerPrefs.GetInt("music") == 0){
						GetComponent<AudioSource>().volume = 0;
				}
				if(PlayerPrefs.GetInt("music") == 1){
					GetComponent<AudioSource>().volume = volume;
				}
		}
}
