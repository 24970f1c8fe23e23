/*
 * Public hooks that show or hide this object and pass time freeze and release on to GameManager.
 */
using UnityEngine;

public class TVEffect : MonoBehaviour
{
    public void ActivateSelf()
    {
        gameObject.SetActive(true);
    }
    public void DeactivateSelf()
    {
        gameObject.SetActive(false);
    }

    public void TimeFreeze()
    {
        GameManager.instance.TimeFreeze();
    }

    public void ResumeTime()
    {
        GameManager.instance.TimeRealease();
    }    
}
