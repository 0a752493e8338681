/*
 * Plays the button click only while sound is on, and loops the in-game music, both on the
 * AudioSource of its own object.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public AudioClip ButtonClip;
    public AudioClip InGameMusic;

    void Awake()
    {
        // The first SoundController to wake stays as instance; later ones never replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void PlayButtonClick()
    {
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(ButtonClip);
        }
    }

    public void PlayInGameMusic()
    {
        AudioSource Audio = this.gameObject.GetComponent<AudioSource>();
        Audio.clip = InGameMusic;
        Audio.loop = true;
        Audio.Play();
    }
}
