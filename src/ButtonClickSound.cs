/*
 * Plays a configured click clip through the shared AudioManager at this object's position.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour
{
    [Header("Sound Effects")]
    public AudioClip buttonClickSound;

    public void PlayButtonClick()
    {
        AudioManager.Instance.PlaySound(transform.position, buttonClickSound);
    }
}
