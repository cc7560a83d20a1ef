using UnityEngine;

public class CUIPrompt : MonoBehaviour
{
	public static void Popup(int id)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static void Popup(string text)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static string GetHTML(int id)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
