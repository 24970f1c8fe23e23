/*
 * Plays one-shot sound effects through a single audio source, with one method per serialized clip.
 * The first instance to run Awake becomes the static instance, and any later one destroys its
 * whole object.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    [SerializeField] AudioSource _audioSource;
    [SerializeField] AudioClip _throwClip;
    [SerializeField] AudioClip _flyingClip;
    [SerializeField] AudioClip _landingClip;
    [SerializeField] AudioClip _redClip;
    [SerializeField] AudioClip _greenClip;
    [SerializeField] AudioClip _blueClip;

    private void Awake()
    {
        if (instance == null)
        { // Singleton
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlayThrow() { _audioSource.PlayOneShot(_throwClip); }
    public void PlayFlying() { _audioSource.PlayOneShot(_flyingClip); }
    public void PlayLanding() { _audioSource.PlayOneShot(_landingClip); }
    public void PlayRed() { _audioSource.PlayOneShot(_redClip); }
    public void PlayGreen() { _audioSource.PlayOneShot(_greenClip); }
    public void PlayBlue() { _audioSource.PlayOneShot(_blueClip); }
}
