using UnityEngine;

// The monster's animations, its poses named by the pose table for iWeaponType: wait, move or (dead) dead wait loop;
// the entrance plays once at the start, then the attacks NPCAI asks for at the attack speed (their hit events go to
// NPCAI as OnAttackFlush), the hurt (knocked back from the attacker) and the death; the body goes deadTime later.
public class NPCAnimation : AnimationHandler
{
	public AnimationState lastAtk = null;
	public AnimationState lastHit = null;
	public AnimationState lastOnstage = null;
	public int iWeaponType = 1;
	public float deadTime = 2f;

	private bool m_bDead = false;
	private float m_fAtkSpeed = 1f;

	public bool Dead
	{
		get
		{
			return m_bDead;
		}
	}

	// While its entrance plays.
	public bool IsOnStage
	{
		get
		{
			return lastOnstage != null;
		}
	}

	string _Pose(POSE_ID pose_id)
	{
		return CommonData.m_pPoseTable.GetPoseName((int)pose_id, iWeaponType);
	}

	void Awake()
	{
		InitSFX();
	}

	void Start()
	{
		animation.wrapMode = WrapMode.Loop;
		if (_Pose(POSE_ID.POSE_ID_PLAY_OP) != string.Empty)
			lastOnstage = _PlayOnce(POSE_ID.POSE_ID_PLAY_OP, 0f);
	}

	void Update()
	{
		if (m_bDead)
			animation.CrossFade(_Pose(POSE_ID.POSE_ID_WAIT_DEAD));
		else if (GetComponent<NPCWalkAround>().IsMoving())
			animation.CrossFade(_Pose(POSE_ID.POSE_ID_MOVE));
		else
			animation.CrossFade(_Pose(POSE_ID.POSE_ID_WAIT));
	}

	// A pose played once on layer 1, over the loops, with its frame data's events.
	AnimationState _PlayOnce(POSE_ID pose_id, float fade)
	{
		string pose = _Pose(pose_id);
		AnimationManager.InitAnimationEvent(pose, animation);
		SetAnimationState(pose, 1, WrapMode.Once, false);
		return animation.CrossFadeQueued(pose, fade, QueueMode.PlayNow);
	}

	void OnAttack(int pose_id)
	{
		if (m_bDead)
			return;
		lastAtk = _PlayOnce((POSE_ID)pose_id, 0.1f);
		lastAtk.speed = m_fAtkSpeed;
	}

	void OnEventAttackPoint(AnimationEvent evt)
	{
		SendMessage("OnAttackFlush", evt, SendMessageOptions.DontRequireReceiver);
	}

	public void UpdateAtkSpeed(float speed)
	{
		m_fAtkSpeed = speed;
		if (lastAtk != null)
			lastAtk.speed = speed;
	}

	public void PlayMySFX(string sfx)
	{
		PlayMySFX(sfx, 2f, true);
	}

	public bool IsInvincible()
	{
		return m_bDead || IsOnStage;
	}

	// A staggering hit stops the attack.
	void OnHurtWithEvent(CHurtInfo hurt_info)
	{
		if (m_bDead || hurt_info == null || !hurt_info.m_bHurt)
			return;
		animation.Stop();
		lastHit = _PlayOnce(POSE_ID.POSE_ID_HIT, 0f);
		Vector3 back = transform.position - hurt_info.m_AttackerPos;
		back.y = 0f;
		transform.position += back.normalized * hurt_info.m_fDistance;
	}

	void OnDead()
	{
		m_bDead = true;
		animation.Stop();
		_PlayOnce(POSE_ID.POSE_ID_DEAD, 0.1f);
		Destroy(gameObject, deadTime);
	}
}
