using UnityEngine;

// The store's popup board: StoreShowcase draws it through m_fnOnGUI, in front of the lists.
public class StoreShowcaseBoard : MonoBehaviour
{
	public delegate void OnGUIBoard();

	public GUISkin m_Skin;
	public int guiDepth = -2;

	public OnGUIBoard m_fnOnGUI;

	void OnGUI()
	{
		if (m_Skin)
			GUI.skin = m_Skin;
		GUI.depth = guiDepth;
		if (m_fnOnGUI != null)
			m_fnOnGUI();
	}
}
