/*
 * Keeps one persistent audio manager across scene loads. It plays one-shot clips at world
 * positions by spawning a copy of a prefab AudioSource for each call, and each copy destroys
 * itself when its clip ends.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource audioSourcePrefab; // Prefab with an AudioSource component

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second manager, for example from reloading a scene that contains one, removes
            // itself so Instance keeps pointing at the first.
            Destroy(gameObject);
        }
    }

    public void PlaySound(Vector3 position, AudioClip clip)
    {
        // A missing clip or prefab makes the call do nothing.
        if (clip != null && audioSourcePrefab != null)
        {
            AudioSource audioSource = Instantiate(audioSourcePrefab, position, Quaternion.identity);
            audioSource.clip = clip;
            audioSource.Play();
            Destroy(audioSource.gameObject, clip.length); // Destroy the GameObject after the clip finishes playing
        }
    }
}
