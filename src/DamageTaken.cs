/*
 * Logs a message whenever the animator exits the attached state.
 */
using UnityEngine;

public class DamageTaken : StateMachineBehaviour
{
	 override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	    Debug.Log("Exit");
	}
}
