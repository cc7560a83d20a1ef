/*
 * Draws an unlabeled 200-pixel square button at the top-right corner that loads the MainPage scene
 * when clicked.
 */
using UnityEngine;

public class ArenaMenuController : MonoBehaviour {
	public GUISkin skin;

	Rect rect;

	void OnGUI() {
		GUI.skin = skin;

		rect.width = 200;
		rect.height = 200;
		rect.x = Screen.width - rect.width-5;
		rect.y = 25;

		if( GUI.Button(rect, "") )
		{
			CommonData.LoadScene("MainPage");
		}
	}
}
