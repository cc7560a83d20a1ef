/*
 * Draws one achievement's info panel inside the inherited m_Rect and lets the player claim its
 * reward. The owner supplies player, skin, achievement and completion state through the write-only
 * properties or SetAchievement; nothing is drawn while no achievement is set. Progress and claim
 * state live in MPlayerPrefab under keys built from the achievement ID: "Achievement" plus the ID
 * holds the percent rate, and "AchievementReceived" plus the ID is 1 once claimed. Rewards above
 * 999 are granted as friend points, others as diamonds, and the matching icon is drawn.
 */
using UnityEngine;

public class UIAchevementInfo : UIBase
{
	public Texture	m_RewardTex;
	private Texture	m_tRewardFriendIcon;
	public Texture	m_MaskTex;

	private CMainPlayer		m_PC;

	private bool			m_bComplete;
	private AchievementTableEntry	m_CurAchievement;
	private GUISkin			m_Skin;
	public Rect				m_rBoxRect = new Rect(0, 0, 440, 370);
	public Rect				m_rIconRect = new Rect(0, 0, 100, 100);
	public Rect				m_rLabelRect = new Rect(0, 0, 100, 100);
	public Rect				m_rContentRect = new Rect(0, 0, 100, 100);
	public Rect				m_RateRect = new Rect(0, 0, 100, 100);
	public Rect				m_rButtonRect = new Rect(0, 0, 100, 100);
	public Rect				m_rRewardLabelRect = new Rect(0, 0, 100, 100);
	public Rect				m_rRewardRect = new Rect(0, 0, 100, 100);
	public Rect				m_rRewardContentRect = new Rect(0, 0, 100, 100);
	public Rect				m_rReceivedRect = new Rect(0, 0, 100, 100);
	public Rect				m_rMaskRect = new Rect(35.33f, 76.34f, 100, 100);

	// For inhirited set function
	public CMainPlayer MainPlayer
	{
		set{
			m_PC = value;
		}
	}

	public bool Complete
	{
		set{
			m_bComplete = value;
		}
	}

	public AchievementTableEntry Achievement
	{
		set{
			m_CurAchievement = value;
		}
	}

	public GUISkin Skin
	{
		set{
			m_Skin = value;
		}
	}

	/// <summary>
	/// Same effect as setting the Achievement and Complete properties together.
	/// </summary>
	public void SetAchievement(AchievementTableEntry Entry, bool bComplete)
	{
		m_CurAchievement = Entry;
		m_bComplete = bComplete;
	}
	
	void Start () 
	{
		// Icon drawn for rewards paid in friend points, per the 999 threshold below.
		m_tRewardFriendIcon	= (Texture)Resources.Load("A0015",				typeof(Texture));
		// EU operator builds replace the inspector values for the button and reward layout.
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
		{
			m_rButtonRect = new Rect(110, 372.7f, 208.7f, 40);
			m_rRewardLabelRect = new Rect(163.4f, 293.7f, 100, 100);
			m_rRewardRect = new Rect(173.8f, 320.8f, 40, 40);
			m_rRewardContentRect = new Rect(149, 329.5f, 100, 100);
		}
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// Stores the claim flag, then grants the reward, pops up the message and saves; without a
	/// player nothing happens. Rewards above 999 are friend points, so 1500 adds 1500 friend points
	/// while 50 adds 50 diamonds.
	/// </summary>
	void _ReceiveReward()
	{
		if( m_PC == null )
			return;

		if( m_CurAchievement != null )
		{
			string Sig = "AchievementReceived" + m_CurAchievement.m_iID;
			MPlayerPrefab.SetInt(Sig, 1);

			string Desc = string.Empty;
			if( m_CurAchievement.m_iReward > 999 )
			{
				Desc = CUIPrompt.GetHTML(4010).Replace("%HONOR", m_CurAchievement.m_iReward.ToString());
				m_PC.AddFriendPoint(m_CurAchievement.m_iReward);
			}
			else
			{
				Desc = CUIPrompt.GetHTML(4009).Replace("%DIAMOND", m_CurAchievement.m_iReward.ToString());
				m_PC.AddDiamond(m_CurAchievement.m_iReward);
			}

			if( Desc != string.Empty )
			{
				CUIPrompt.Popup(Desc);
			}

			m_PC.SaveExpMoneyData();
			MPlayerPrefab.Save();
		}
	}

	// return value: true is received, false is not!!
	bool _IsReceive()
	{
		if( m_CurAchievement != null )
		{
			string Sig = "AchievementReceived" + m_CurAchievement.m_iID;
			int Received = MPlayerPrefab.GetInt(Sig, 0);
			
			return Received == 1;
		}
		return false;
	}

	int _GetRate()
	{
		if( m_CurAchievement != null )
		{
			string Sig = "Achievement" + m_CurAchievement.m_iID;
			int CurVal = MPlayerPrefab.GetInt(Sig, 0);
			// A negative stored value is reported as 0.
			if( CurVal >= 0 )
			{
				return CurVal;
			}
		}
		return 0;
	}

	void OnGUI()
	{
		if(m_Skin)
			GUI.skin = m_Skin;
		GUI.matrix = CUICommon.GUIMatrix;

		if( m_CurAchievement != null )
		{
			GUI.BeginGroup(m_Rect);

			// Area
			GUI.Box(m_rBoxRect, string.Empty, "Info");

			// Image
			Texture tIcon = (Texture2D)Resources.Load("AchievementIcon/" + m_CurAchievement.m_strIconName, typeof(Texture2D));
			GUI.DrawTexture( m_rIconRect, tIcon );
			GUI.DrawTexture(m_rMaskRect, m_MaskTex);
			
			// Dim
			if( m_bComplete == false )
			{
				// Incomplete achievements get the Common/alpha_50 texture stretched over the whole
				// box.
				Texture	tBlack = (Texture)Resources.Load("Common/alpha_50",	typeof(Texture));
				GUI.DrawTexture(m_rBoxRect, tBlack);
			}

			// Title
			CUICommon.DrawLabel( m_rLabelRect, m_CurAchievement.m_strAchievementName, "InfoTitleText" );

			// Content
			CUICommon.DrawLabel( m_rContentRect, m_CurAchievement.m_strComment, "ContentText" );

			// Rate
			GUIStyle kRateStyle = GUI.skin.FindStyle("InfoRateText");
			if( kRateStyle != null )
			{
				string Sig = "Achievement" + m_CurAchievement.m_iID;
				int CurVal = MPlayerPrefab.GetInt(Sig, 0);
				// Green only at exactly 100, else red; the color is written into the skin's shared
				// style object, so other users of InfoRateText see it too.
				if( CurVal == 100 )
				{
					kRateStyle.normal.textColor = Color.green;
				}
				else
				{
					kRateStyle.normal.textColor = Color.red;
				}
				CUICommon.DrawLabel( m_RateRect, _GetRate().ToString() + "%", kRateStyle );
			}

			// Button
			if( m_bComplete == true && _IsReceive() == false )
			{
				if( GUI.Button( m_rButtonRect, string.Empty, "Received" ) )
				{
					_ReceiveReward();
				}
			}
			
			// Independent of m_bComplete: any stored claim flag shows the received text.
			if( _IsReceive() == true )
			{
				CUICommon.DrawLabel( m_rReceivedRect, CommonData.UIContent(15001), "ReceivedText" );
			}

			// Reward
			CUICommon.DrawLabel(m_rRewardLabelRect, CommonData.UIContent(15004), "RewardText");
			// Icon choice follows the same 999 threshold as _ReceiveReward.
			if( m_CurAchievement.m_iReward > 999 )
			{
				GUI.DrawTexture( m_rRewardRect, m_tRewardFriendIcon );
			}
			else
			{
				GUI.DrawTexture( m_rRewardRect, m_RewardTex );
			}
			CUICommon.DrawLabel(m_rRewardContentRect, m_CurAchievement.m_iReward.ToString(), "RewardText");
			
			GUI.EndGroup();
		}
	}
}
