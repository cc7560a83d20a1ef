/*
 * Each frame picks knight_move when SuperKnightController's speed exceeds 0.2, otherwise
 * knight_wait. The clip stored at a jump is held still past landBounceTime until DidLand.
 * knight_atk is set up as a one-shot on layer 1, over the loop.
 */
using UnityEngine;

class SuperKnightAnimation : MonoBehaviour
{
	AnimationState lastJump;
	public float landBounceTime = 0.6f;

	public int bAtk;

	void Start()
	{
		// Setup animations
		animation.wrapMode = WrapMode.Loop;

		AnimationState maAtkState;
		
		maAtkState = animation["knight_atk"];
		maAtkState.layer = 1;
		maAtkState.enabled = false;
		maAtkState.wrapMode = WrapMode.Once;
		
		maAtkState = animation["knight_atk"];
		maAtkState.layer = 1;
		maAtkState.enabled = false;
		maAtkState.wrapMode = WrapMode.Once;
	}

	void Update()
	{
		SuperKnightController controller = GetComponent<SuperKnightController>();
		float speed = controller.GetSpeed();
		if (speed > 0.2) {
			animation.CrossFade("knight_move");
		} else {
			animation.CrossFade("knight_wait");
		}
		
		// Do special idle stuff
		if (controller.IsJumping() && lastJump.time > landBounceTime) {
			lastJump.speed = 0;
		}
	}
	
	void DidJump ()
	{
		lastJump = animation.CrossFadeQueued("knight_wait", 0.3f, QueueMode.PlayNow);
	}

	void DidLand ()
	{
		lastJump.speed = 1;
	}
}
