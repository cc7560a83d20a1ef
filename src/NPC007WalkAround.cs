/*
 * Moves an NPC007 toward the object named targetStr and attacks once close. It stands still while
 * dead or while NPC007Animation.lastAtk is set. FixedUpdate does the movement, and IsMoving tells
 * the animation which loop to use.
 */
using UnityEngine;

internal class NPC007WalkAround : MonoBehaviour {
	private GameObject objChar;

	private bool bMoving;

	private float fDistanceLimitSqr = 0.68f;

	private float hitTimer;

	private float hitTimerMax = 2f;

	private float fCurrentSpeed = 0.3f;

	public string targetStr = "knight_move";

	private void Start() {
		base.transform.Rotate(0f, Random.Range(0, 360), 0f);
		objChar = GameObject.Find(targetStr);
		if (objChar) {
			base.transform.forward = objChar.transform.position - base.transform.position;
		}
	}

	private void FixedUpdate() {
		if (hitTimer > 0f) {
			hitTimer -= Time.deltaTime;
		}
		NPC007Animation npcAnimation = base.GetComponent<NPC007Animation>();
		bMoving = false;
		if (objChar && !npcAnimation.isDead && !npcAnimation.lastAtk) {
			Vector3 toTarget = objChar.transform.position - base.transform.position;
			// The 0.68 squared limit stops it within about 0.82 units. This test uses the full 3D
			// offset; only the facing ignores height.
			if (toTarget.sqrMagnitude > fDistanceLimitSqr) {
				bMoving = true;
			}
			toTarget.y = 0f;
			base.transform.forward = toTarget;
		}
		if (bMoving) {
			base.transform.position += base.transform.forward * (fCurrentSpeed * Time.deltaTime);
		}
		else {
			// Runs whenever it is not moving, even with no target; the 2 second hitTimer
			// rate-limits the OnAttack messages.
			DoAttack();
		}
		// Deleted after wandering over 10 units from the origin.
		if (Vector3.Distance(Vector3.zero, base.transform.position) > 10f) {
			Object.Destroy(base.gameObject);
		}
	}

	public bool IsMoving() {
		return bMoving;
	}

	public void DoAttack() {
		if (hitTimer <= 0f) {
			base.SendMessage("OnAttack", SendMessageOptions.DontRequireReceiver);
			hitTimer = hitTimerMax;
		}
	}

	private void OnAttackFlush() {
		if (objChar) {
		}
	}
}
