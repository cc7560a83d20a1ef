using UnityEngine;

// The main page's own object: its skin, which MainPageMenu on the same object draws with.
public class MainPage : MonoBehaviour
{
	public GUISkin m_Skin;
}
