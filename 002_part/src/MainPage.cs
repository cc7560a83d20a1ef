using UnityEngine;

public class MainPage : MonoBehaviour
{
	public GUISkin m_Skin;
}
