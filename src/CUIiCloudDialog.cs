using UnityEngine;

// A modal dialog with a title, a text and up to three buttons, answering the number of the
// button pressed.
public class CUIiCloudDialog : MonoBehaviour
{
	private const int GUIDepth = -1000;

	private const int DynamicFontSize = 20;

	private bool m_bVisible = false;
	private string m_sTitle;
	private string m_sText;
	private string[] m_sButtons = new string[3];
	private System.Action<int> m_fnCallback;
	private bool m_bUseDynamicFont = false;

	private Rect m_rDialog = new Rect(162.0f, 184.0f, 700.0f, 400.0f);
	private Rect m_rTitle = new Rect(20.0f, 10.0f, 660.0f, 40.0f);
	private Rect m_rText = new Rect(30.0f, 60.0f, 640.0f, 240.0f);

	private static CUIiCloudDialog Dialog
	{
		get
		{
			return CDaemon<CUIiCloudDialog>.Instance;
		}
	}

	// The callback gets the number of the button pressed: 1, 2 or 3. A null button is left out.
	public static void Popup(string title, string text, string button1, string button2, string button3, System.Action<int> callback)
	{
		CUIiCloudDialog dialog = Dialog;
		dialog.m_sTitle = title;
		dialog.m_sText = text;
		dialog.m_sButtons = new string[] { button1, button2, button3 };
		dialog.m_fnCallback = callback;
		dialog.m_bUseDynamicFont = false;
		dialog.m_bVisible = true;
	}

	// The open dialog draws its text with the dynamic font (for texts the bitmap fonts lack).
	public static void UseDynamicFont(bool bUse)
	{
		Dialog.m_bUseDynamicFont = bUse;
	}

	// The dialog closes before its callback runs, so the callback may open the next one.
	private void _Answer(int result)
	{
		System.Action<int> callback = m_fnCallback;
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
			if (m_bUseDynamicFont)
			{
				CUICommon.DrawLabelWithDynamicFont(m_rText, m_sText, DynamicFontSize);
			}
			else
			{
				GUI.Label(m_rText, m_sText, GUI.skin.label);
			}
		}
		// The buttons share the bottom row evenly.
		string[] buttons = m_sButtons;
		int count = 0;
		foreach (string button in buttons)
		{
			if (button != null)
			{
				count++;
			}
		}
		float fWidth = m_rDialog.width / Mathf.Max(1, count);
		int slot = 0;
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i] == null)
			{
				continue;
			}
			Rect rect = new Rect(slot * fWidth + (fWidth - 180.0f) / 2.0f, 320.0f, 180.0f, 50.0f);
			slot++;
			if (GUI.Button(rect, buttons[i], GUI.skin.button))
			{
				_Answer(i + 1);
				break;
			}
		}
		GUI.EndGroup();
		// Modal: a tap anywhere else goes no further.
		if (Event.current.type == EventType.MouseDown)
		{
			Event.current.Use();
		}
	}
}
