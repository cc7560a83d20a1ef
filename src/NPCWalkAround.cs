using UnityEngine;

// The monster's walk (WalkAround) at its table speed, which AI states scale; held while its NPCAnimation is dead,
// attacking, hurt or entering.
public class NPCWalkAround : WalkAround
{
	void Start()
	{
		m_fSpeedScale = GetComponent<CCharacterAttr>().MonsterMoveScale;
	}

	public void UpdateRealSpeed(float scale)
	{
		m_fSpeedScale = scale;
	}

	protected override bool CanWalk()
	{
		NPCAnimation anim = GetComponent<NPCAnimation>();
		return !anim.Dead && anim.lastAtk == null && anim.lastHit == null && !anim.IsOnStage;
	}
}
