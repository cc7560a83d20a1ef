using UnityEngine;

public static class CommonData
{
	public enum OPERATOR
	{
		OPERATOR_KR,
		OPERATOR_JP,
		OPERATOR_EU,
		OPERATOR_MM,
		OPERATOR_WO,
		OPERATOR_GLOBAL,
		OPERATOR_IS,
		OPERATOR_TW_CHT,
		OPERATOR_TW_TWM,
		OPERATOR_INC,
	}

	public static CItemTable m_pItemTable = new CItemTable();
	public static CItemNameTable m_pItemNameTable = new CItemNameTable();
	public static CMiscTable m_pMiscTable = new CMiscTable();
	public static CPlayerLevelTable m_pPlayerLevelTable = new CPlayerLevelTable();
	public static CPlayerAttrLevelTable m_pPlayerAttrLevelTable = new CPlayerAttrLevelTable();
	public static CPoseTable m_pPoseTable = new CPoseTable();
	public static CSkillTable m_pSkillTable = new CSkillTable();
	public static CHorseSkillTable m_pHorseSkillTable = new CHorseSkillTable();
	public static CStoreTable m_pStoreTable = new CStoreTable();
	public static CUIContentTable m_pUIContentTable = new CUIContentTable();

	// True once every table is loaded.
	public static bool ReadyToUse
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	// From the settings file: operator, feature switches, debug mode, version text.
	public static OPERATOR Operator
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool UseFriend
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool UseMADS
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool UseTapjoy
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool UseJoystick
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool UseBackupData
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool UseDynamicIAPDisplay
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool Use_WO_Func
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static string VersionInfo
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	// The current language's text of a UI content id.
	public static string UIContent(int id)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void LoadScene(string name)
	{
		throw new System.NotImplementedException("[data]");
	}
}
