using UnityEngine;

public class CUICheckDialog : MonoBehaviour
{
	public enum ButtonPosType
	{
		Default = 0,
		LeftRightSidedButtons,
	}

	// Extra drawing done inside the open dialog.
	public static System.Action onGuiCallback;

	public static void Popup(string title, string text, string button1, string button2, System.Action<bool> callback)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static void Popup(string title, string text, string button1, string button2, bool bTextField, System.Action<bool> callback)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static void Close()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static bool IsVisible()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static string GetTextFeildString()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static void SetButtonPosType(ButtonPosType type)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
