/*
 * Each GUI pass, once a player is set, draws its level and three currencies in the skin's named
 * styles.
 */
using UnityEngine;

// The player's level and wallet (silver, honor, diamonds) at the top of a page.
public class MPlayerHUD : MonoBehaviour
{
	public GUISkin m_Skin;
	/// <summary>
	/// Positions in the CUICommon.GUIMatrix layout, editable in the Inspector.
	/// </summary>
	public Rect m_rLevelPos = new Rect(20, 10, 120, 30);
	public Rect m_rMoneyPos = new Rect(160, 10, 160, 30);
	public Rect m_rHonorPos = new Rect(340, 10, 160, 30);
	public Rect m_rDiamondPos = new Rect(520, 10, 160, 30);

	private CMainPlayer m_PC = null;

	public void SetPlayer(CMainPlayer player)
	{
		m_PC = player;
	}

	void OnGUI()
	{
		// Nothing draws until SetPlayer has run.
		if (m_PC == null)
			return;

		GUI.matrix = CUICommon.GUIMatrix;
		// Without a skin set, whatever skin is current stays in use.
		if (m_Skin)
			GUI.skin = m_Skin;

		GUI.Label(m_rLevelPos, "Lv " + m_PC.LV, "HUDLevel");
		GUI.Label(m_rMoneyPos, m_PC.m_iGameMoney.ToString("N0"), "HUDMoney");
		GUI.Label(m_rHonorPos, m_PC.m_iFriendPoint.ToString("N0"), "HUDHonor");
		GUI.Label(m_rDiamondPos, m_PC.m_iDiamond.ToString("N0"), "HUDDiamond");
	}
}
