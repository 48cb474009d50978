/*
 * Plays one-shot sounds through one AudioSource. instance points to the SFXManager that woke last,
 * and audioSource must be set before any sound is played.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    public static SFXManager instance;
    public AudioSource audioSource;
    public AudioClip popupCompletedClip;
    public AudioClip coinPayClip;

    void Awake()
    {
        instance = this;
    }

    public void PopupCompletedAudio()
    {
        audioSource.PlayOneShot(popupCompletedClip);
    }

    public void CoinPayAudio()
    {
        audioSource.PlayOneShot(coinPayClip);
    }
}
