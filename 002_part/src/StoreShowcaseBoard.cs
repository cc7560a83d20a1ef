using UnityEngine;

public class StoreShowcaseBoard : MonoBehaviour
{
	public delegate void OnGUIBoard();

	public OnGUIBoard m_fnOnGUI;
}
