/*
 * While its animator state updates, fires GameEnded once Manager.gameEnded is set.
 */
using UnityEngine;

public class GameOverTrigger : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Manager.gameEnded == true)
        {
            animator.SetTrigger("GameEnded");
        }
    }
}
