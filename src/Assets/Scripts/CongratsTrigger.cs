/*
 * While its animator state updates, fires DayEnded once Manager.dayEnded is set.
 */
using UnityEngine;

public class CongratsTrigger : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Manager.dayEnded == true)
        {
            animator.SetTrigger("DayEnded");
        }
    }
}
