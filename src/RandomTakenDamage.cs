/*
 * On entering the state, picks animation variant 0 or 1 at random and clears TakenDamage.
 */
using UnityEngine;

public class RandomTakenDamage : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetInteger("RandomAnimation", Random.Range(0,2));
		animator.SetBool("TakenDamage", false);
	}
}
