/*
 * Animator state behaviour that shows VFXSleep while the animator is in the state it is attached
 * to and hides it on leaving.
 */
using UnityEngine;

public class VFX_Sleep_SetActive : StateMachineBehaviour
{
    public GameObject VFXSleep;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        VFXSleep.SetActive(true);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        VFXSleep.SetActive(false);
    }
}
