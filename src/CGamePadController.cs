using UnityEngine;

// The game pad: its stick and d-pad and its buttons. No pad is ever connected on this machine, so the stick and the
// d-pad stay at rest and no button is pressed.
public class CGamePadController : MonoBehaviour
{
	public static Vector2 stick = Vector2.zero;
	public static Vector2 dPad = Vector2.zero;

	public void Init()
	{
		stick = Vector2.zero;
		dPad = Vector2.zero;
	}

	public bool IsJoystickConnect()
	{
		return false;
	}

	public bool StartPress()
	{
		return false;
	}

	public bool TestPress()
	{
		return false;
	}

	public bool AtkPress()
	{
		return false;
	}

	public bool SkillPress()
	{
		return false;
	}

	public bool KnightPress()
	{
		return false;
	}

	public bool ChangePress()
	{
		return false;
	}

	public bool DrinkRedPotion()
	{
		return false;
	}

	public bool DrinkKnightPotion()
	{
		return false;
	}

	public bool DrinkSkillPotion()
	{
		return false;
	}
}
