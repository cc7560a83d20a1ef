using UnityEngine;

public class CUIiCloudDialog : MonoBehaviour
{
	// The callback gets the number of the button pressed: 1, 2 or 3.
	public static void Popup(string title, string text, string button1, string button2, string button3, System.Action<int> callback)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static void UseDynamicFont(bool bUse)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
