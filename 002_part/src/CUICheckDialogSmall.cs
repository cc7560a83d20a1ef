using UnityEngine;

// The small modal dialog: a title, a text and up to two buttons, the first answering true, the
// second false.
public class CUICheckDialogSmall : MonoBehaviour
{
	private const int GUIDepth = -1000;

	private bool m_bVisible = false;
	private string m_sTitle;
	private string m_sText;
	private string m_sButton1;
	private string m_sButton2;
	private System.Action<bool> m_fnCallback;

	private Rect m_rDialog = new Rect(262.0f, 259.0f, 500.0f, 250.0f);
	private Rect m_rTitle = new Rect(20.0f, 10.0f, 460.0f, 30.0f);
	private Rect m_rText = new Rect(30.0f, 45.0f, 440.0f, 120.0f);

	private static CUICheckDialogSmall Dialog
	{
		get
		{
			return CDaemon<CUICheckDialogSmall>.Instance;
		}
	}

	public static void Popup(string title, string text, string button1, string button2, System.Action<bool> callback)
	{
		CUICheckDialogSmall dialog = Dialog;
		dialog.m_sTitle = title;
		dialog.m_sText = text;
		dialog.m_sButton1 = button1;
		dialog.m_sButton2 = button2;
		dialog.m_fnCallback = callback;
		dialog.m_bVisible = true;
	}

	public static bool IsVisible()
	{
		return Dialog.m_bVisible;
	}

	// The dialog closes before its callback runs, so the callback may open the next one.
	private void _Answer(bool result)
	{
		System.Action<bool> callback = m_fnCallback;
		m_bVisible = false;
		m_fnCallback = null;
		if (callback != null)
		{
			callback(result);
		}
	}

	private void OnGUI()
	{
		if (!m_bVisible)
		{
			return;
		}
		GUI.depth = GUIDepth;
		GUI.matrix = CUICommon.GUIMatrix;
		GUI.BeginGroup(m_rDialog);
		GUI.Box(new Rect(0.0f, 0.0f, m_rDialog.width, m_rDialog.height), string.Empty, GUI.skin.box);
		if (!string.IsNullOrEmpty(m_sTitle))
		{
			GUI.Label(m_rTitle, m_sTitle, GUI.skin.label);
		}
		if (!string.IsNullOrEmpty(m_sText))
		{
			GUI.Label(m_rText, m_sText, GUI.skin.label);
		}
		bool bBoth = m_sButton1 != null && m_sButton2 != null;
		if (m_sButton1 != null && GUI.Button(new Rect(bBoth ? 60.0f : 160.0f, 180.0f, 180.0f, 50.0f), m_sButton1, GUI.skin.button))
		{
			_Answer(true);
		}
		else if (m_sButton2 != null && GUI.Button(new Rect(bBoth ? 260.0f : 160.0f, 180.0f, 180.0f, 50.0f), m_sButton2, GUI.skin.button))
		{
			_Answer(false);
		}
		GUI.EndGroup();
		// Modal: a tap anywhere else goes no further.
		if (Event.current.type == EventType.MouseDown)
		{
			Event.current.Use();
		}
	}
}
