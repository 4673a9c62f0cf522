using UnityEngine;

/// <summary>
/// Plays one of its clips, picked at random, on the AudioSource beside it.
/// </summary>
public class AudioRandom : MonoBehaviour
{
    public AudioClip[] clips;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void ChangeClipPlay()
    {
        audioSource.clip = clips[Random.Range(0, clips.Length)];
        audioSource.Play();
    }
}
