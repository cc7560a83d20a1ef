using UnityEngine;

public class CUICheckDialogSmall : MonoBehaviour
{
	public static void Popup(string title, string text, string button1, string button2, System.Action<bool> callback)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static bool IsVisible()
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
