using UnityEngine;

public class MainController : MonoBehaviour
{
	public static bool pvp = false;

	public int comboValue = 0;

	public AITable pAITable = new AITable();
	public AIBehaviorTable pAIBehaviorTable = new AIBehaviorTable();
	public AIStateTable pAIStateTable = new AIStateTable();
	public AISummonTable pAISummonTable = new AISummonTable();

	public bool IsPauseInput
	{
		get
		{
			throw new System.NotImplementedException("[battle]");
		}
	}

	public GameObject GetMainPC()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public CMainPlayer GetPlayer()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public CNPCPlayer GetFriend()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void UpdateComboCount(int hit_count, bool skill)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoAttack()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoSkill()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoSwitch()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoChangeWeapon()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoUseHealthItem()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoUseSkillItem()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoUseKnightItem()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void ExitGame()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void SummonMonster(int monster_id, int ai_id, int number, Vector3 position)
	{
		throw new System.NotImplementedException("[battle]");
	}
}
