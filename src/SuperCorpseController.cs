using UnityEngine;

// The corpse's body: it walks (WalkAround) to the main character, attacks it every attackTime seconds while within
// attackRange and hits it when the attack's event comes (OnAttackFlush); it takes damage and dies as a character does
// (AnimationHandler). It jumps between DidJump and DidLand.
public class SuperCorpseController : AnimationHandler
{
	public float attackRange = 0.8f;
	public float attackTime = 2f;

	private MainController m_pMain = null;
	private GameObject m_pTarget = null;
	private float m_fAttackTimer = 0f;
	private bool m_bJumping = false;

	void Start()
	{
		m_pMain = GameObject.FindWithTag("main_control").GetComponent<MainController>();
		GetComponent<WalkAround>().SetAttackRange(attackRange);
	}

	public bool IsJumping()
	{
		return m_bJumping;
	}

	void DidJump()
	{
		m_bJumping = true;
	}

	void DidLand()
	{
		m_bJumping = false;
	}

	bool _InRange(GameObject target)
	{
		return GetComponent<CCharacterAttr>().HP > 0 && (target.transform.position - transform.position).magnitude < attackRange;
	}

	void Update()
	{
		GameObject target = m_pMain.GetMainPC();
		WalkAround walk = GetComponent<WalkAround>();
		if (target != m_pTarget)
			walk.ChangeTarget(m_pTarget = target);
		m_fAttackTimer -= Time.deltaTime;
		if (m_fAttackTimer <= 0f && !walk.IsMoving() && _InRange(target))
		{
			SendMessage("OnAttack", SendMessageOptions.DontRequireReceiver);
			m_fAttackTimer = attackTime;
		}
	}

	// Damage by FightingFomula, unless the target is already dead or invincible.
	void OnAttackFlush()
	{
		GameObject target = m_pMain.GetMainPC();
		CCharacterAttr attr = GetComponent<CCharacterAttr>();
		CCharacterAttr dest = target.GetComponent<CCharacterAttr>();
		if (!_InRange(target) || dest.HP <= 0 || target.GetComponent<SuperCharController>().IsInvincible())
			return;
		CHurtInfo hurt = FightingFomula.ComputerHurtPose("mon_atk_000", dest, attr, false);
		hurt.m_AttackerPos = transform.position;
		target.SendMessage("OnApplyDamage", FightingFomula.ComputerDamage("mon_atk_000", attr, dest));
		target.SendMessage("OnHurtWithEvent", hurt);
	}
}
