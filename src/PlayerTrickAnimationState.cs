using UnityEngine;

public class PlayerTrickAnimationState : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log ("Trick anim finished");
		// The Animator must sit on a child of the PlayerMovement object.
		animator.gameObject.transform.parent.GetComponent<Player.PlayerMovement>().AfterTrickAnimation();
	}
}
