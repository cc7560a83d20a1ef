using UnityEngine;

// The player's panel shown beside the battle HUD's shop: level, HP, attack, defence and the wallet, as they are now.
public class HUDPlayerInfo : MonoBehaviour
{
	private Rect m_rBoard = new Rect(20, 100, 200, 300);
	private CMainPlayer m_PC = null;

	public void Open(CMainPlayer pc)
	{
		m_PC = pc;
	}

	void OnGUI()
	{
		if (m_PC == null)
			return;
		GUI.depth = int.MinValue;	// in front of the HUD
		GUI.matrix = CUICommon.GUIMatrix;
		string[] lines = {
			CommonData.UIContent(1103) + " " + m_PC.LV,
			CommonData.UIContent(1121) + " " + m_PC.HP + " / " + m_PC.MaxHP,
			CommonData.UIContent(1122) + " " + m_PC.m_Attr[GlobeVar.PAR_ATK],
			CommonData.UIContent(1123) + " " + m_PC.m_Attr[GlobeVar.PAR_DEF],
			m_PC.m_iGameMoney.ToString("N0"),
			m_PC.m_iFriendPoint.ToString("N0"),
			m_PC.m_iDiamond.ToString("N0")
		};
		string[] styles = { "InfoText", "InfoText", "InfoText", "InfoText", "HUDMoney", "HUDHonor", "HUDDiamond" };
		GUI.BeginGroup(m_rBoard);
		GUI.Box(new Rect(0, 0, m_rBoard.width, m_rBoard.height), string.Empty, "InfoBoard");
		for (int i = 0; i < lines.Length; i++)
			GUI.Label(new Rect(16, 16 + i * 38, 168, 32), lines[i], styles[i]);
		GUI.EndGroup();
	}
}
