/*
 * Plays named animation states on one Animator, taken from whichever child GetChildAnim was last
 * given, so GetChildAnim must be called before any Play method. The first instance becomes the
 * static instance, and later ones destroy their object. StartCorutineAFK restarts a timer that
 * plays AFK after _afkTime seconds. StartCoroutineLand holds isLanded false for the given time,
 * then sets it true.
 */
using System.Collections;
using UnityEngine;

public class AnimatorManager : MonoBehaviour
{
    public static AnimatorManager instance;
    [SerializeField] private float _afkTime;
    public bool isLanded;

    private Animator _animator;
    private Coroutine _afkCoroutine;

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

    public void GetChildAnim(GameObject child)
    {
        _animator = child.GetComponent<Animator>();
    }

    public void PlayIdle() { _animator.Play("Idle"); }
    public void PlayCharging() { _animator.Play("Charging"); }
    public void PlayFlying() { _animator.Play("Flying"); }
    public void PlayLanding() { _animator.Play("Landing"); }

    public void StartCorutineAFK()
    {
        StopAFK();
        _afkCoroutine = StartCoroutine(AFK());
    }

    public void StopAFK()
    {
        if (_afkCoroutine != null)
        {
            StopCoroutine(_afkCoroutine);
        }
    }

    public void StartCoroutineLand(float time)
    {
        StartCoroutine(Land(time));
    }

    IEnumerator AFK()
    {
        yield return new WaitForSeconds(_afkTime);
        _animator.Play("AFK");
    }

    IEnumerator Land(float time)
    {
        isLanded = false;
        yield return new WaitForSeconds(time);
        isLanded = true;
    }
}
