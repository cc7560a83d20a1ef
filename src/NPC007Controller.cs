using UnityEngine;

// The prototype monster's body: it jumps between DidJump and DidLand; each hit of the prototype hero (OnHit) takes one
// of its animation's bHP, a hurt while some are left, its death at the last.
public class NPC007Controller : MonoBehaviour
{
	private bool m_bJumping = false;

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

	void OnHit()
	{
		NPC007Animation anim = GetComponent<NPC007Animation>();
		if (anim.isDead)
			return;
		anim.bHP--;
		SendMessage(anim.bHP > 0 ? "OnHurtWithEvent" : "OnDead", 1);
	}
}
