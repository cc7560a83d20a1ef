using System.Linq;
using UnityEngine;
using Xunit;

public class WidgetsTests
{
	// Taps the middle of what the last frame drew with that text, then runs the frame.
	static void Tap(string text)
	{
		Rect r = GUI.DrawList.Last(d => d.Text == text).Rect;
		EngineHost.QueueClick(r.center.x, r.center.y);
		EngineHost.Frames(1);
	}

	static bool Drawn(string text)
	{
		return GUI.DrawList.Any(d => d.Text == text);
	}

	// The window draws the wrap's label and the button inside it; the button's click reaches its handler.
	[Fact]
	public void WindowDrawsItsChildrenAndTheButtonClickReachesItsHandler()
	{
		Scenes.Start("Widgets");
		EngineHost.Frames(1);
		Assert.Contains(GUI.DrawList, d => d.Kind == "window" && d.Rect == new Rect(50, 50, 400, 300));
		Assert.Contains(GUI.DrawList, d => d.Kind == "label" && d.Text == "Selected: One" && d.Rect.x == 70 && d.Rect.y == 90);
		Assert.Contains(GUI.DrawList, d => d.Kind == "button" && d.Text == "Press" && d.Rect == new Rect(70, 140, 160, 40));

		UITextureButton button = GameObject.Find("Button").GetComponent<UITextureButton>();
		UITextureButton clicked = null;
		button.OnClick = ui => clicked = ui;
		Tap("Press");
		Assert.Same(button, clicked);
	}

	// A hidden window draws nothing of its own or of its children; a hidden wrap hides the button under it.
	[Fact]
	public void HiddenWindowOrParentDrawsNothingAndTakesNoClick()
	{
		Scenes.Start("Widgets");
		EngineHost.Frames(1);
		UITextureButton button = GameObject.Find("Button").GetComponent<UITextureButton>();
		bool clicked = false;
		button.OnClick = ui => clicked = true;

		GameObject.Find("Wrap").GetComponent<UIWrap>().m_bVisible = false;
		EngineHost.Frames(1);
		Assert.True(Drawn("Widgets"));
		Assert.False(Drawn("Press"));
		Assert.False(Drawn("Selected: One"));

		GameObject.Find("Wrap").GetComponent<UIWrap>().m_bVisible = true;
		GameObject.Find("Window").GetComponent<UIWindow>().m_bVisible = false;
		EngineHost.QueueClick(150, 160);
		EngineHost.Frames(1);
		Assert.False(clicked);
		Assert.DoesNotContain(GUI.DrawList, d => d.Kind == "window" || d.Text == "Press" || d.Text == "Selected: One");
	}

	// The toolbar moves its single selection to the tapped toggle, keeps it on a second tap, and ignores taps while locked.
	[Fact]
	public void ToolBarKeepsExactlyOneToggleSelected()
	{
		Scenes.Start("Widgets");
		EngineHost.Frames(1);
		UIToolBar toolBar = GameObject.Find("ToolBar").GetComponent<UIToolBar>();

		Tap("Three");
		Assert.Equal(2, toolBar.Select);
		Assert.Equal(new[] { false, false, true }, toolBar.m_listToggle.Select(t => t.Enable));
		Assert.True(Drawn("Selected: Three"));

		Tap("Three");
		Assert.Equal(2, toolBar.Select);
		Assert.Equal(new[] { false, false, true }, toolBar.m_listToggle.Select(t => t.Enable));

		toolBar.Lock = true;
		Tap("One");
		Assert.Equal(2, toolBar.Select);
	}

	// The strip's pin follows the tapped item scaled onto its points, held on the last point, unscaled with few items.
	[Fact]
	public void ScrollPointsScaleTheItemIndexOntoThePoints()
	{
		Scenes.Start("Widgets");
		EngineHost.Frames(1);
		ScrollPoints points = GameObject.Find("ScrollPoints").GetComponent<ScrollPoints>();

		Tap("Item 3");
		Assert.Equal(3, points.m_iItemIndex);
		Assert.Equal(1, points.m_iPointIndex);
		Assert.Contains(GUI.DrawList, d => d.Text == "PointPin" && d.Rect.y == 50 + 8 + 16);

		points.Reset(10, 100, 100);
		Assert.Equal(9, points.m_iPointIndex);
		points.Reset(5, 3, 2);
		Assert.Equal(2, points.m_iPointIndex);
	}

	// The list reports the tapped cell, follows a drag along its rows, tells m_fnOnMoved, snaps to a row once released
	// (no longer dragged, so the store's strips can follow each other), and stays put when locked.
	[Fact]
	public void ScrollMenuReportsTheTappedCellAndScrollsWhenDragged()
	{
		Scenes.Start("Widgets");
		EngineHost.Frames(1);
		CUIScrollMenu menu = GameObject.Find("ItemList").GetComponent<CUIScrollMenu>();
		int tapped = -1;
		menu.m_fnOnGUI = (col, row) =>
		{
			if (GUI.Button(new Rect(0, 0, 300, 50), "Item " + row, GUI.skin.button) && !menu.bDragged)
				tapped = row;
		};
		float moved = 0;
		menu.m_fnOnMoved = (x, y) => moved += y;

		Tap("Item 2");
		Assert.Equal(2, tapped);

		Input.SetTouch(new Vector2(650, 200));
		EngineHost.Frames(1);
		Input.SetTouch(new Vector2(650, 120));
		EngineHost.Frames(1);
		Assert.True(menu.bDragged);
		Assert.Equal(80, moved);
		Assert.Equal(2, menu.iRowIdx);
		Input.SetTouch(null);
		EngineHost.Frames(10);
		Assert.False(menu.bDragged);
		Assert.Equal(new Rect(500, 50, 300, 50), GUI.DrawList.Single(d => d.Text == "Item 2").Rect);

		menu.bLocked = true;
		Input.SetTouch(new Vector2(650, 200));
		EngineHost.Frames(1);
		Input.SetTouch(new Vector2(650, 100));
		EngineHost.Frames(1);
		Input.SetTouch(null);
		EngineHost.Frames(1);
		Assert.False(menu.bDragged);
		Assert.Equal(2, menu.iRowIdx);
	}

	// A check dialog answers its callback by button and closes first, so the callback can open the next one;
	// its text field gives the typed text; while it is open, taps behind it go nowhere.
	[Fact]
	public void CheckDialogAnswersItsCallback()
	{
		Scenes.Start("Widgets");
		EngineHost.Frames(1);
		string name = null;
		bool? second = null;
		CUICheckDialog.Popup("Name", string.Empty, "OK", "Cancel", true, result =>
		{
			name = CUICheckDialog.GetTextFeildString();
			CUICheckDialog.Popup(null, "Sure?", "Yes", "No", r => second = r);
		});
		EngineHost.QueueText("Knight");
		EngineHost.Frames(1);
		Tap("Three");
		Assert.Equal(0, GameObject.Find("ToolBar").GetComponent<UIToolBar>().Select);

		Tap("OK");
		Assert.Equal("Knight", name);
		Assert.True(CUICheckDialog.IsVisible());
		Assert.True(Drawn("Sure?"));
		Tap("No");
		Assert.False(second);
		Assert.False(CUICheckDialog.IsVisible());
	}
}
