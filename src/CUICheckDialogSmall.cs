using UnityEngine;

// The store's confirm dialog: a title, a text and up to two buttons, the first answering true, the
// second false. It is the check dialog, opened by this name.
public class CUICheckDialogSmall : MonoBehaviour
{
	public static void Popup(string title, string text, string button1, string button2, System.Action<bool> callback)
	{
		CUICheckDialog.Popup(title, text, button1, button2, callback);
	}

	public static bool IsVisible()
	{
		return CUICheckDialog.IsVisible();
	}
}
