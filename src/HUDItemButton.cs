using UnityEngine;

// A consumable item button of the battle HUD: the item's icon and count on its background. The skill and knight
// potion buttons pop out of their place (the move's from point) to the to point and back, hidden again at rest.
// A tap calls HUDController.ItemButtonClick with the button's id, unless the button is on the move (so the tap that
// pops it out is not taken by it as well); in prompt mode only the background shows.
public class HUDItemButton
{
	private const float MOVE_TIME = 0.2f;	// seconds from one point to the other

	private HUDController m_pOwner = null;
	private int m_iID = 0;
	private int m_iItemID = 0;
	private int m_iCount = 0;
	private Texture m_tBackground = null;
	private Texture m_tIcon = null;
	private Rect m_rPosition;
	private Vector2 m_vFrom;
	private Vector2 m_vTo;
	private float m_fMove = 0f;		// 0 at from, 1 at to
	private int m_iMoveDir = 0;		// 1 popping out, -1 going back

	public float PositionX
	{
		get
		{
			return m_rPosition.x;
		}
	}

	public float PositionY
	{
		get
		{
			return m_rPosition.y;
		}
	}

	public Rect Position
	{
		get
		{
			return m_rPosition;
		}
	}

	public bool Visible { get; set; } = true;

	public bool PromptMode { get; set; }

	public void Init(HUDController owner, int id, int item_id, Texture background)
	{
		m_pOwner = owner;
		m_iID = id;
		m_tBackground = background;
		SetItem(item_id, 0);
	}

	public void Release()
	{
		m_pOwner = null;
		m_tBackground = null;
		m_tIcon = null;
	}

	// The icon comes from the item table; an unknown id shows none.
	public void SetItem(int item_id, int count)
	{
		m_iItemID = item_id;
		m_tIcon = null;
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(item_id))
			m_tIcon = (Texture)Resources.Load(CommonData.m_pItemTable.m_mapEntry[item_id].m_sIcon, typeof(Texture2D));
		SetItemNumber(count);
	}

	public void SetItemNumber(int count)
	{
		m_iCount = count;
	}

	public int GetItemID()
	{
		return m_iItemID;
	}

	public void SetPosition(float x, float y)
	{
		m_rPosition = new Rect(x, y, m_tBackground.width, m_tBackground.height);
	}

	public void SetMovePosition(Vector2 from, Vector2 to)
	{
		m_vFrom = from;
		m_vTo = to;
	}

	public void PopMoveButton()
	{
		m_iMoveDir = 1;
	}

	public void HideMoveButton()
	{
		m_iMoveDir = -1;
	}

	public void Update()
	{
		if (m_iMoveDir == 0)
			return;
		m_fMove = Mathf.Clamp01(m_fMove + m_iMoveDir * Time.deltaTime / MOVE_TIME);
		m_rPosition.x = Mathf.Lerp(m_vFrom.x, m_vTo.x, m_fMove);
		m_rPosition.y = Mathf.Lerp(m_vFrom.y, m_vTo.y, m_fMove);
		if (m_fMove == 0f || m_fMove == 1f)
		{
			if (m_fMove == 0f)
				Visible = false;
			m_iMoveDir = 0;
		}
	}

	public void OnGUI()
	{
		if (!Visible)
			return;
		GUI.DrawTexture(m_rPosition, m_tBackground);
		if (PromptMode)
			return;
		GUI.DrawTexture(new Rect(m_rPosition.x + m_rPosition.width * 0.15f, m_rPosition.y + m_rPosition.height * 0.15f, m_rPosition.width * 0.7f, m_rPosition.height * 0.7f), m_tIcon);
		GUI.Label(new Rect(m_rPosition.x, m_rPosition.yMax - 24, m_rPosition.width, 24), "x" + m_iCount, "ItemCount");
		if (GUI.Button(m_rPosition, string.Empty, "ItemBtn") && m_iMoveDir == 0)
			m_pOwner.ItemButtonClick(m_iID);
	}
}
