using UnityEngine;

// A modal dialog with a title, a text, an optional text field and up to two buttons: the first
// answers true, the second false. Kept on a daemon object, so it stays open across scenes.
public class CUICheckDialog : MonoBehaviour
{
	public enum ButtonPosType
	{
		Default = 0,
		LeftRightSidedButtons,
	}

	private const int GUIDepth = -1000;

	// Extra drawing done inside the open dialog (its own coordinates); cleared by the next Popup or Close.
	public static System.Action onGuiCallback;

	private bool m_bVisible = false;
	private string m_sTitle;
	private string m_sText;
	private string m_sButton1;
	private string m_sButton2;
	private bool m_bTextField = false;
	private string m_sTextField = string.Empty;
	private System.Action<bool> m_fnCallback;
	private ButtonPosType m_eButtonPosType = ButtonPosType.Default;

	private Rect m_rDialog = new Rect(162.0f, 184.0f, 700.0f, 400.0f);
	private Rect m_rTitle = new Rect(20.0f, 10.0f, 660.0f, 40.0f);
	private Rect m_rText = new Rect(30.0f, 60.0f, 640.0f, 150.0f);
	private Rect m_rTextField = new Rect(150.0f, 220.0f, 400.0f, 40.0f);

	private static CUICheckDialog Dialog
	{
		get
		{
			return CDaemon<CUICheckDialog>.Instance;
		}
	}

	public static void Popup(string title, string text, string button1, string button2, System.Action<bool> callback)
	{
		Popup(title, text, button1, button2, false, callback);
	}

	// With bTextField the dialog holds an empty text field, read by GetTextFeildString.
	public static void Popup(string title, string text, string button1, string button2, bool bTextField, System.Action<bool> callback)
	{
		CUICheckDialog dialog = Dialog;
		dialog.m_sTitle = title;
		dialog.m_sText = text;
		dialog.m_sButton1 = button1;
		dialog.m_sButton2 = button2;
		dialog.m_bTextField = bTextField;
		dialog.m_sTextField = string.Empty;
		dialog.m_fnCallback = callback;
		dialog.m_eButtonPosType = ButtonPosType.Default;
		dialog.m_bVisible = true;
		onGuiCallback = null;
	}

	public static void Close()
	{
		CUICheckDialog dialog = Dialog;
		dialog.m_bVisible = false;
		dialog.m_fnCallback = null;
		onGuiCallback = null;
	}

	public static bool IsVisible()
	{
		return Dialog.m_bVisible;
	}

	public static string GetTextFeildString()
	{
		return Dialog.m_sTextField;
	}

	// Applies to the dialog open now.
	public static void SetButtonPosType(ButtonPosType type)
	{
		Dialog.m_eButtonPosType = type;
	}

	private Rect _ButtonRect(int index, int count)
	{
		if (count == 1)
		{
			return new Rect(250.0f, 320.0f, 200.0f, 50.0f);
		}
		if (m_eButtonPosType == ButtonPosType.LeftRightSidedButtons)
		{
			return new Rect(index == 0 ? 20.0f : 480.0f, 320.0f, 200.0f, 50.0f);
		}
		return new Rect(index == 0 ? 120.0f : 380.0f, 320.0f, 200.0f, 50.0f);
	}

	// The dialog closes before its callback runs, so the callback may open the next one.
	private void _Answer(bool result)
	{
		System.Action<bool> callback = m_fnCallback;
		m_bVisible = false;
		m_fnCallback = null;
		onGuiCallback = null;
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
		if (onGuiCallback != null)
		{
			onGuiCallback();
		}
		if (m_bTextField)
		{
			m_sTextField = GUI.TextField(m_rTextField, m_sTextField);
		}
		int count = (m_sButton1 != null ? 1 : 0) + (m_sButton2 != null ? 1 : 0);
		if (m_sButton1 != null && GUI.Button(_ButtonRect(0, count), m_sButton1, GUI.skin.button))
		{
			_Answer(true);
		}
		else if (m_sButton2 != null && GUI.Button(_ButtonRect(count - 1, count), m_sButton2, GUI.skin.button))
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
