using UnityEngine;

// A modal message box; a tap anywhere closes it.
public class CUIPrompt : MonoBehaviour
{
	private const int GUIDepth = -1001;

	private bool m_bVisible = false;
	private string m_sText;

	private Rect m_rBox = new Rect(212.0f, 259.0f, 600.0f, 250.0f);
	private Rect m_rText = new Rect(30.0f, 30.0f, 540.0f, 190.0f);

	// Shows the UI content text of that id.
	public static void Popup(int id)
	{
		Popup(GetHTML(id));
	}

	public static void Popup(string text)
	{
		CUIPrompt prompt = CDaemon<CUIPrompt>.Instance;
		prompt.m_sText = text;
		prompt.m_bVisible = true;
	}

	// The prompt text of that id, with its %-marks for the caller to fill in.
	public static string GetHTML(int id)
	{
		return CommonData.UIContent(id);
	}

	private void OnGUI()
	{
		if (!m_bVisible)
		{
			return;
		}
		GUI.depth = GUIDepth;
		GUI.matrix = CUICommon.GUIMatrix;
		GUI.BeginGroup(m_rBox);
		GUI.Box(new Rect(0.0f, 0.0f, m_rBox.width, m_rBox.height), string.Empty, GUI.skin.box);
		GUI.Label(m_rText, m_sText, GUI.skin.label);
		GUI.EndGroup();
		if (Event.current.type == EventType.MouseDown)
		{
			Event.current.Use();
			m_bVisible = false;
		}
	}
}
