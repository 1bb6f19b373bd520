/*
 * Plays a voiced dialogue line, chosen by its index in AllAudios, on a single AudioSource.
 */
using UnityEngine;

public class IntroAudio : MonoBehaviour
{
    public AudioSource AudioSou;
    public AudioClip[] AllAudios;
    public static IntroAudio instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void SuperHeroDialogue(int N)
    {
        // N must be a valid index into AllAudios. Assigning a new clip replaces whatever line was
        // playing.
        AudioSou.clip = AllAudios[N];
        AudioSou.Play();
    }
}
