using UnityEngine;

// Walks its character to a target: in listen mode into its attack range, in follow mode up to followDistance; after
// FayAwayTarget it first backs off to that distance. It faces the target. A player character (the companion, a PvP
// enemy) is walked by this instead of its SuperCharController, which is switched off; its attacks and hurts (the
// controller's bMove) hold the walk.
public class WalkAround : MonoBehaviour
{
	public enum eType
	{
		listen,
		follow,
	}

	public float speed = 1f;
	public float followDistance = 1.5f;
	protected float m_fSpeedScale = 1f;

	private GameObject m_pTarget = null;
	private int m_iWalkMode = (int)eType.listen;
	private float m_fAttackRange = 1f;
	private float m_fAwayDistance = 0f;
	private bool m_bMoving = false;
	private SuperCharController m_pControl = null;

	void Awake()
	{
		m_pControl = GetComponent<SuperCharController>();
		if (m_pControl)
			m_pControl.enabled = false;
	}

	// It turns to the target at once.
	public void ChangeTarget(GameObject target)
	{
		m_pTarget = target;
		m_fAwayDistance = 0f;
		Vector3 dir = target.transform.position - transform.position;
		dir.y = 0f;
		if (dir.magnitude > 0.01f)
			transform.forward = dir;
	}

	public void SetWalkMode(int mode)
	{
		m_iWalkMode = mode;
	}

	public void SetAttackRange(float range)
	{
		m_fAttackRange = range;
	}

	public void FayAwayTarget(float distance)
	{
		m_fAwayDistance = distance;
	}

	public bool IsMoving()
	{
		return m_bMoving;
	}

	// Whether it may walk now: alive and not held by its controller.
	protected virtual bool CanWalk()
	{
		return GetComponent<CCharacterAttr>().HP > 0 && (!m_pControl || m_pControl.bMove);
	}

	void Update()
	{
		m_bMoving = false;
		if (m_pTarget && CanWalk())
		{
			Vector3 dir = m_pTarget.transform.position - transform.position;
			dir.y = 0f;
			float distance = dir.magnitude;
			bool away = distance < m_fAwayDistance;
			if (!away)
				m_fAwayDistance = 0f;
			// Listening, it stops a little inside the range, so the AI finds the target in it.
			m_bMoving = away || distance > (m_iWalkMode == (int)eType.follow ? followDistance : m_fAttackRange * 0.8f);
			if (distance > 0.01f)
				transform.forward = away ? -dir : dir;
			if (m_bMoving)
				transform.position += transform.forward * (speed * m_fSpeedScale * Time.deltaTime);
		}
		if (m_pControl)
			m_pControl.SetSpeed(m_bMoving ? speed : 0f);
	}
}
