using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

// The game's settings and tables, read from tab-separated files in Resources/ on first use. Each table
// file has a header row naming the entry's fields.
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

	private static bool m_bLoaded = false;
	private static Dictionary<string, string> m_Settings = null;

	// The settings file (Resources/settings.txt) by key. The host may change a key before a run, e.g.
	// Settings["Operator"] = "OPERATOR_EU"; setting null reads the file again on next use.
	public static Dictionary<string, string> Settings
	{
		get
		{
			if (m_Settings == null)
			{
				Dictionary<string, string> settings = new Dictionary<string, string>();
				List<string[]> rows = SplitRows(LoadText("settings"));
				for (int i = 1; i < rows.Count; ++i)
					settings[rows[i][0]] = rows[i].Length > 1 ? rows[i][1] : string.Empty;
				m_Settings = settings;
			}
			return m_Settings;
		}
		set
		{
			m_Settings = value;
		}
	}

	// True once every table is loaded; the first call loads them. The UI texts follow the language
	// kept in prefs.
	public static bool ReadyToUse
	{
		get
		{
			if (!m_bLoaded)
			{
				m_pItemTable.ParseText(LoadText("item"));
				m_pItemNameTable.ParseText(LoadText("item_name"));
				m_pMiscTable.ParseText(LoadText("misc"));
				m_pPlayerLevelTable.ParseText(LoadText("player_level"));
				m_pPlayerAttrLevelTable.ParseText(LoadText("player_attr_level"));
				m_pPoseTable.ParseText(LoadText("pose"));
				m_pSkillTable.ParseText(LoadText("skill"));
				m_pHorseSkillTable.ParseText(LoadText("horse_skill"));
				m_pStoreTable.ParseText(LoadText("store"));
				m_bLoaded = true;
			}
			if (m_pUIContentTable.m_sLanguage != MutiLanguage.GetCurLanguage())
			{
				m_pUIContentTable.m_mapEntry.Clear();
				m_pUIContentTable.ParseText(LoadText("ui_content"));
			}
			return true;
		}
	}

	public static OPERATOR Operator
	{
		get
		{
			return (OPERATOR)System.Enum.Parse(typeof(OPERATOR), Settings["Operator"]);
		}
	}

	public static bool UseFriend
	{
		get
		{
			return Settings["UseFriend"] == "1";
		}
	}

	public static bool UseMADS
	{
		get
		{
			return Settings["UseMADS"] == "1";
		}
	}

	public static bool UseTapjoy
	{
		get
		{
			return Settings["UseTapjoy"] == "1";
		}
	}

	public static bool UseJoystick
	{
		get
		{
			return Settings["UseJoystick"] == "1";
		}
	}

	public static bool UseBackupData
	{
		get
		{
			return Settings["UseBackupData"] == "1";
		}
	}

	public static bool UseDynamicIAPDisplay
	{
		get
		{
			return Settings["UseDynamicIAPDisplay"] == "1";
		}
	}

	public static bool Use_WO_Func
	{
		get
		{
			return Settings["Use_WO_Func"] == "1";
		}
	}

	public static string VersionInfo
	{
		get
		{
			return Settings["VersionInfo"];
		}
	}

	// The current language's text of a UI content id; empty for an id the table lacks.
	public static string UIContent(int id)
	{
		CUIContentEntry entry;
		if (ReadyToUse && m_pUIContentTable.m_mapEntry.TryGetValue(id, out entry))
			return entry.m_Text;
		return string.Empty;
	}

	public static void LoadScene(string name)
	{
		Application.LoadLevel(name);
	}

	private static string LoadText(string name)
	{
		TextAsset asset = Resources.Load(name, typeof(TextAsset)) as TextAsset;
		if (asset == null)
			throw new System.IO.FileNotFoundException("CommonData: no Resources/" + name + ".txt");
		return asset.text;
	}

	// The rows of a tab-separated text, the header row first; blank lines are skipped and \n in a cell
	// stands for a line break.
	public static List<string[]> SplitRows(string text)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in text.Split('\n'))
		{
			string row = line.TrimEnd('\r');
			if (row.Trim().Length == 0)
				continue;
			string[] cells = row.Split('\t');
			for (int i = 0; i < cells.Length; ++i)
				cells[i] = cells[i].Replace("\\n", "\n");
			rows.Add(cells);
		}
		return rows;
	}

	// One entry a row, each header cell naming the field its column fills: `m_Params[1]` fills an
	// element of an array field, a list field takes comma-separated values, an empty cell leaves a
	// number at 0.
	public static List<T> ParseRows<T>(string text) where T : new()
	{
		List<string[]> rows = SplitRows(text);
		List<T> entries = new List<T>();
		if (rows.Count == 0)
			return entries;
		string[] header = rows[0];
		FieldInfo[] fields = new FieldInfo[header.Length];
		int[] index = new int[header.Length];
		Dictionary<FieldInfo, int> arraySize = new Dictionary<FieldInfo, int>();
		for (int c = 0; c < header.Length; ++c)
		{
			string name = header[c].Trim();
			index[c] = -1;
			int bracket = name.IndexOf('[');
			if (bracket > 0)
			{
				index[c] = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2), CultureInfo.InvariantCulture);
				name = name.Substring(0, bracket);
			}
			fields[c] = typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (fields[c] == null)
				throw new System.FormatException(typeof(T).Name + " has no field " + name);
			if (index[c] >= 0)
			{
				int size;
				arraySize.TryGetValue(fields[c], out size);
				arraySize[fields[c]] = Mathf.Max(size, index[c] + 1);
			}
		}
		for (int r = 1; r < rows.Count; ++r)
		{
			T entry = new T();
			foreach (KeyValuePair<FieldInfo, int> array in arraySize)
				array.Key.SetValue(entry, System.Array.CreateInstance(array.Key.FieldType.GetElementType(), array.Value));
			for (int c = 0; c < header.Length && c < rows[r].Length; ++c)
			{
				string cell = rows[r][c];
				if (index[c] >= 0)
				{
					System.Array values = (System.Array)fields[c].GetValue(entry);
					if (cell.Length > 0)
						values.SetValue(ParseCell(cell, values.GetType().GetElementType()), index[c]);
				}
				else if (cell.Length > 0 || fields[c].FieldType == typeof(string))
				{
					fields[c].SetValue(entry, ParseCell(cell, fields[c].FieldType));
				}
			}
			entries.Add(entry);
		}
		return entries;
	}

	private static object ParseCell(string cell, System.Type type)
	{
		CultureInfo inv = CultureInfo.InvariantCulture;
		if (type == typeof(string))
			return cell;
		if (type == typeof(int))
			return int.Parse(cell, inv);
		if (type == typeof(long))
			return long.Parse(cell, inv);
		if (type == typeof(float))
			return float.Parse(cell, inv);
		if (type == typeof(bool))
			return cell == "1" || cell.ToLowerInvariant() == "true";
		if (type == typeof(List<int>))
		{
			List<int> list = new List<int>();
			foreach (string value in cell.Split(','))
			{
				if (value.Trim().Length > 0)
					list.Add(int.Parse(value.Trim(), inv));
			}
			return list;
		}
		throw new System.FormatException("CommonData: no column format for " + type.Name);
	}
}
