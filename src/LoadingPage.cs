using UnityEngine;

// The page between two pages: loads the page stored under "NextLoadingPage", showing the loading
// icon meanwhile.
public class LoadingPage : MonoBehaviour
{
	void Start()
	{
		CommonData.LoadScene(MPlayerPrefab.GetString("NextLoadingPage", "MainPage"));
	}

	void OnGUI()
	{
		GUI.matrix = CUICommon.GUIMatrix;
		CUICommon.LoadingIcon(new Vector2(480, 352));
	}
}
