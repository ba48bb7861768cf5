/*
 * Plays one-shot sounds: each call clones an AudioSource prefab at a transform's position and
 * destroys the clone after the clip's length.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour //prefab sound manager spawner
{
    public static SoundFXManager instance; 
    [SerializeField] private AudioSource soundFXObject;

    private void Awake()
    {
        // The first instance to wake keeps the static slot; later ones are never registered.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void PlaySoundFXClip(AudioClip audioclip, Transform spawn, float volume)
    {
        AudioSource audioSource = Instantiate(soundFXObject, spawn.position, Quaternion.identity);

        audioSource.clip = audioclip;
        audioSource.volume = volume;
        audioSource.Play();
        float clipLengh = audioSource.clip.length;
        Destroy(audioSource.gameObject, clipLengh);
    }
}
