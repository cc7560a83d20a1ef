using UnityEngine;

// A system message (UI content text by id) in a modal box; a tap anywhere closes it.
public class CUISystemMsg : MonoBehaviour
{
	private const int GUIDepth = -1001;

	private bool m_bVisible = false;
	private string m_sText;

	private Rect m_rBox = new Rect(262.0f, 309.0f, 500.0f, 150.0f);
	private Rect m_rText = new Rect(20.0f, 20.0f, 460.0f, 110.0f);

	public static void Popup(int id)
	{
		CUISystemMsg msg = CDaemon<CUISystemMsg>.Instance;
		msg.m_sText = CommonData.UIContent(id);
		msg.m_bVisible = true;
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
