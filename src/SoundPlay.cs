using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    AudioSource AUDIO;
    // Start is called before the first frame update
    void Start()
    {
      AUDIO =  GetComponent<AudioSource>();
    }

    public void play(AudioClip clip)
    {
        // Sound plays only when "gameSound" is 1, so a missing key means silence.
        if(PlayerPrefs.GetInt("gameSound") == 1)
        {
            AUDIO.PlayOneShot(clip);
        }
    }
}
