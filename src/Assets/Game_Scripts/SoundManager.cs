/*
 * Keeps one sound-effect player alive across scene loads and plays each requested clip through a
 * shared audio source at a slightly varied pitch.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioSource sfxSource;

    public float lowPitchRange = 0.95f;
    public float highPitchrange = 1.05f;

    public static SoundManager instance = null;

    // Use this for initialization
    void Awake () {
        if (instance == null)
        {
            instance = this;
        }

        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void PlaySingle(AudioClip clip)
    {
        // With the default range each play picks a pitch between 0.95 and 1.05, so repeated clips
        // sound slightly different.
        sfxSource.pitch = Random.Range(lowPitchRange, highPitchrange);
        sfxSource.clip = clip;
        sfxSource.Play();
    }
}
