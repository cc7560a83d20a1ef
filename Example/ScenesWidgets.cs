// The example host's widget scene: a window with a wrap, a label and a texture button, a three-toggle
// toolbar, and a list of items whose place shows on a ScrollPoints strip.
using UnityEngine;

public static partial class Scenes
{
	// `Widgets`: the button (70,140)-(230,180) logs its click; the toggles One, Two, Three at
	// (50,400), (180,400), (310,400) (120x40) move the selection, which the label shows and the log
	// prints; a tap on an item of the list (500,50)-(800,250) scrolls it to the top and the strip's
	// pin follows (20 items over 10 points).
	[Scene]
	static void Widgets()
	{
		UIToolBar toolBar = Make("ToolBar").AddComponent<UIToolBar>();
		toolBar.m_Rect = new Rect(50, 400, 390, 40);
		string[] labels = { "One", "Two", "Three" };
		for (int i = 0; i < labels.Length; i++)
		{
			toolBar.Add(new Rect(i * 130, 0, 120, 40), labels[i], "toggle");
		}

		UIWindow window = Make("Window").AddComponent<UIWindow>();
		window.m_iWindowID = 1;
		window.m_strCaption = "Widgets";
		window.m_Rect = new Rect(50, 50, 400, 300);

		UIWrap wrap = Make("Wrap", null, window.transform).AddComponent<UIWrap>();
		wrap.m_Rect = new Rect(20, 40, 360, 240);
		int shown = 0;
		wrap.m_delDraw = delegate()
		{
			if (toolBar.Select != shown)
			{
				shown = toolBar.Select;
				Debug.Log("[Widgets] toolbar selection: " + labels[shown]);
			}
			Rect rect = wrap.CalTargetRect();
			GUI.Label(new Rect(rect.x, rect.y, rect.width, 30), "Selected: " + labels[toolBar.Select], GUI.skin.label);
		};

		UITextureButton button = Make("Button", null, wrap.transform).AddComponent<UITextureButton>();
		button.m_Rect = new Rect(0, 50, 160, 40);
		button.m_strCaption = "Press";
		button.m_BtnStyle = new GUIStyle();
		button.OnClick = delegate(UITextureButton ui)
		{
			Debug.Log("[Widgets] clicked " + ui.name);
		};

		ScrollPoints points = Make("ScrollPoints").AddComponent<ScrollPoints>();
		points.m_Position = new Vector2(820, 50);
		points.TScrollPoints = new Texture[]
		{
			BlankTexture("PointTop", 16, 8), BlankTexture("PointLine", 16, 16),
			BlankTexture("PointPin", 16, 16), BlankTexture("PointBottom", 16, 8)
		};
		points.Reset(10, 20, 0);

		CUIScrollMenu menu = Make("ItemList").AddComponent<CUIScrollMenu>();
		menu.m_sName = "Items";
		menu.m_rFrameRect = new Rect(500, 50, 300, 200);
		menu.m_fGridWidth = 300;
		menu.m_fGridHeight = 50;
		menu.m_iRowCount = 20;
		menu.Initialize();
		menu.m_fnOnGUI = delegate(int iCol, int iRow)
		{
			if (GUI.Button(new Rect(0, 0, menu.m_fGridWidth, menu.m_fGridHeight), "Item " + iRow, GUI.skin.button) && !menu.bDragged)
			{
				Debug.Log("[Widgets] item " + iRow);
				menu.GotoRow(iRow);
			}
		};
		menu.m_fnOnGUIEnd = delegate()
		{
			points.SetFocusItem(menu.iRowIdx);
		};
	}
}
