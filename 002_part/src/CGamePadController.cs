using UnityEngine;

public class CGamePadController : MonoBehaviour
{
	public static Vector2 stick = Vector2.zero;
	public static Vector2 dPad = Vector2.zero;

	public void Init()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool IsJoystickConnect()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool StartPress()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool TestPress()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool AtkPress()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool SkillPress()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool KnightPress()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool ChangePress()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool DrinkRedPotion()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool DrinkKnightPotion()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public bool DrinkSkillPotion()
	{
		throw new System.NotImplementedException("[battle]");
	}
}
