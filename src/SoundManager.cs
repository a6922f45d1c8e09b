/*
 * Holds the scene's audio: Awake publishes itself as Instance and adds one AudioSource for looping
 * music and one for one-shot effects, with clips loaded from Resources under Sounds/; Music and
 * Sound map true to an unmuted source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource musicAudioCSource;
    public AudioSource soundAudioSource;

    void Awake()
    {
        Instance = this;
        musicAudioCSource = gameObject.AddComponent<AudioSource>();
        soundAudioSource = gameObject.AddComponent<AudioSource>();
    }

    // Plays a clip once.
    public void PlayAudio(string name)
    {
        soundAudioSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
    }

    // Loops the music.
    public void PlayBGM(string name)
    {
        musicAudioCSource.clip = Resources.Load<AudioClip>("Sounds/" + name);
        musicAudioCSource.loop = true;
        musicAudioCSource.Play();
    }

    // The settings panel's switches.
    public bool Music
    {
        get { return !musicAudioCSource.mute; }
        // Only mutes, so the looping track keeps playing and is heard again on unmute.
        set { musicAudioCSource.mute = !value; }
    }

    public bool Sound
    {
        get { return !soundAudioSource.mute; }
        set { soundAudioSource.mute = !value; }
    }
}
