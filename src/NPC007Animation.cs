/*
 * Animates an NPC007 character by reacting to its walk and controller components and to the
 * messages they send. Start looks up every clip name in the pose table for iWeaponType, then makes
 * the attack, hit and death clips play once on layer 1. Each Update cross-fades the looping base
 * clip chosen from bDead and NPC007WalkAround.IsMoving. The handlers below queue the one-shot
 * clips, and OnAttack's lastAtk and OnDead's isDead gate NPC007WalkAround's movement.
 */
using UnityEngine;

internal class NPC007Animation : MonoBehaviour {
	/// <summary>
	/// Clip state returned by DidJump; Update sets its speed to 0 and DidLand sets it back to 1.
	/// </summary>
	private AnimationState lastJump;

	public float landBounceTime = 0.6f;

	public int bAtk;

	public bool bDead;

	public AnimationState lastAtk;

	public int bHP = 10;

	public GameObject prefab;

	public GameObject hitSFX;

	public int iWeaponType = 17;

	public bool isDead;

	/// <summary>
	/// Counter flipped between 0 and 1 by OnAttack; any value above 1 wraps to 0.
	/// </summary>
	private int iAtk;

	private string anim_wait = string.Empty;

	private string anim_wait_dead = string.Empty;

	private string anim_move = string.Empty;

	private string anim_hit = string.Empty;

	private string anim_dead = string.Empty;

	private string anim_atk_01 = string.Empty;

	private string anim_atk_02 = string.Empty;

	private void Start() {
		anim_wait = CommonData.m_pPoseTable.GetPoseName(1, iWeaponType);
		anim_wait_dead = CommonData.m_pPoseTable.GetPoseName(2, iWeaponType);
		anim_move = CommonData.m_pPoseTable.GetPoseName(101, iWeaponType);
		anim_hit = CommonData.m_pPoseTable.GetPoseName(201, iWeaponType);
		anim_dead = CommonData.m_pPoseTable.GetPoseName(202, iWeaponType);
		anim_atk_01 = CommonData.m_pPoseTable.GetPoseName(301, iWeaponType);
		anim_atk_02 = CommonData.m_pPoseTable.GetPoseName(302, iWeaponType);
		AnimationManager.InitAnimationEvent(anim_atk_01, base.animation);
		AnimationManager.InitAnimationEvent(anim_atk_02, base.animation);
		// Looping is the default for base clips; each one-shot clip set up below switches to
		// WrapMode.Once.
		base.animation.wrapMode = WrapMode.Loop;
		AnimationState atk01State = base.animation[anim_atk_01];
		// On layer 1 the one-shot wins over the layer 0 loop that Update cross-fades in every
		// frame, until it finishes.
		atk01State.layer = 1;
		atk01State.enabled = false;
		atk01State.wrapMode = WrapMode.Once;
		AnimationState atk01StateAgain = base.animation[anim_atk_01];
		atk01StateAgain.layer = 1;
		atk01StateAgain.enabled = false;
		atk01StateAgain.wrapMode = WrapMode.Once;
		AnimationState hitState = base.animation[anim_hit];
		hitState.layer = 1;
		hitState.enabled = false;
		hitState.wrapMode = WrapMode.Once;
		AnimationState deadState = base.animation[anim_dead];
		deadState.layer = 1;
		deadState.enabled = false;
		deadState.wrapMode = WrapMode.Once;
	}

	private void Update() {
		NPC007Controller controller = base.GetComponent<NPC007Controller>();
		NPC007WalkAround walkAround = base.GetComponent<NPC007WalkAround>();
		bool isMoving = walkAround.IsMoving();
		if (bDead) {
			base.animation.CrossFade(anim_wait_dead);
		}
		else if (isMoving) {
			base.animation.CrossFade(anim_move);
		}
		else {
			base.animation.CrossFade(anim_wait);
		}
		// With the default landBounceTime of 0.6, a jump clip more than 0.6 seconds in stops
		// advancing while IsJumping holds.
		if (controller.IsJumping() && lastJump.time > landBounceTime) {
			lastJump.speed = 0f;
		}
		if (hitSFX) {
			hitSFX.transform.position = base.transform.position;
			hitSFX.transform.position += new Vector3(0f, 0.6f, 0f);
		}
	}

	private void DidJump() {
		if (bAtk == 0) {
			lastJump = base.animation.CrossFadeQueued(anim_atk_01, 0.3f, QueueMode.PlayNow);
			bAtk = 1;
		}
		else if (bAtk == 1) {
			lastJump = base.animation.CrossFadeQueued(anim_atk_01, 0.3f, QueueMode.PlayNow);
			bAtk = 0;
		}
	}

	private void DidLand() {
		lastJump.speed = 1f;
	}

	private void OnHurtWithEvent(int hurt) {
		if (!bDead && hurt > 0) {
			base.animation.CrossFadeQueued(anim_hit, 0.1f, QueueMode.PlayNow);
		}
	}

	private void OnHit() {
		if (!bDead) {
		}
	}

	private void OnDead() {
		bDead = true;
		base.animation.CrossFadeQueued(anim_dead, 0.3f, QueueMode.PlayNow);
		isDead = true;
		// Five seconds pass before removal, so the queued death clip can play out first.
		Object.Destroy(base.gameObject, 5f);
	}

	private void OnAttack() {
		if (!isDead) {
			if (iAtk == 0) {
				lastAtk = base.animation.CrossFadeQueued(anim_atk_01, 0.1f, QueueMode.PlayNow);
			}
			else {
				lastAtk = base.animation.CrossFadeQueued(anim_atk_01, 0.1f, QueueMode.PlayNow);
			}
			iAtk++;
			if (iAtk > 1) {
				iAtk = 0;
			}
		}
	}

	private void OnEventAttackSkill() {
	}

	/// <summary>
	/// Forwards the event as OnAttackFlush to every component on this object; DontRequireReceiver
	/// means no error if none handles it.
	/// </summary>
	private void OnEventAttack() {
		base.SendMessage("OnAttackFlush", SendMessageOptions.DontRequireReceiver);
	}

	private void OnEventAttackLast() {
	}

	private void OnEventSFX() {
	}

	private void OnEventSound() {
	}

	private void OnEventAttackLockMove() {
	}

	private void OnEventAttackUnLockMove() {
	}

	private void OnEventAttackNext() {
	}

	private void OnEventCameraShake(AnimationEvent evt) {
	}
}
