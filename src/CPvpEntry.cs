/*
 * Builds a PvP opponent record, either from a database row or from just a player ID, and writes
 * part of it to MPlayerPrefab under keys that end in a serial number. The row constructor reads
 * columns in a fixed sequence: ID, name, level, eight equipment IDs, onslaught, wave, kill count,
 * rank, remaining free, reward flag. GetPvpEnemyID reads only the serial-5 ID key. ResetPvpEnemyID
 * deletes the ID keys for serials 1 through 5.
 */
using UnityEngine;
using siderite;
using LitJson;

public class CPvpEntry {
  
  #region PASED_ITEM
  public string m_sPlayerID = string.Empty;
  
  public string m_sName = string.Empty;
  
  public int m_iLevel = 1;
  public int onslaught = 1;
  public int wave = 1;
  
  public int[] m_iEquipID = new int[8];
  #endregion

  /// <summary>
  /// Each pre-increment of field advances one column, so the row uses columns 0 to 16, and columns
  /// 3 to 10 fill m_iEquipID.
  /// </summary>
  public CPvpEntry(DBResultSet rs) {
    int field = 0; 
    m_sPlayerID = rs.GetField(field).ToString();
    m_sName = rs.GetField(++field).ToString();
    m_iLevel = rs.GetFieldInt(++field);
    
    for (int i = 0; i < m_iEquipID.Length; i++) 
    {
      m_iEquipID[i] = rs.GetFieldInt(++field);
    }
    onslaught = rs.GetFieldInt(++field);
    wave = rs.GetFieldInt(++field);
    killCount = rs.GetFieldInt(++field);
    rank = rs.GetFieldInt(++field);
    // Negative values are clamped, so -3 becomes 0.
    remainingFree = System.Math.Max(rs.GetFieldInt(++field), 0);
    // Any positive value means true; zero or a negative value means false.
    gotReward = rs.GetFieldInt(++field) > 0;
  }

  public int listIndex;
  public int entryIndex;
  public int killCount;
  public int pastKillCount;
  public int rank;
  public int daily_rank;
  public int remainingFree;
  public bool gotReward;
 
  /// <summary>
  /// Only the ID is set; the name stays empty, the level stays 1 and every equipment ID stays 0.
  /// </summary>
  public CPvpEntry(string sPlayerID) {
    m_sPlayerID = sPlayerID;
  }

  public static string GetPvpEnemyID() {
    return MPlayerPrefab.GetString("PvpEnemy_ID_5", string.Empty);
  }
  
  public static void ResetPvpEnemyID() {
    for (int i = 1; i <= 5; ++i) {
      MPlayerPrefab.DeleteKey("PvpEnemy_ID_" + i);
    }
    MPlayerPrefab.Save();
  }

	/// <summary>
	/// Enum values are cast to array indices, so each one used must be below 8.
	/// </summary>
	public void SaveToPlayerPrefs(int serial) {
    MPlayerPrefab.SetString(string.Format("PvpEnemy_ID_{0}", serial), m_sPlayerID);
    MPlayerPrefab.SetString(string.Format("PvpEnemy_Name_{0}", serial), m_sName);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Level_{0}", serial), m_iLevel);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Body_{0}", serial), m_iEquipID[(int)CEquipItem.EType.BAODY]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Head_{0}", serial), m_iEquipID[(int)CEquipItem.EType.HEAD]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Leg_{0}", serial), m_iEquipID[(int)CEquipItem.EType.ARMGUARD]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Shoulder_{0}", serial), m_iEquipID[(int)CEquipItem.EType.LEGGUARD]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Back_{0}", serial), m_iEquipID[(int)CEquipItem.EType.LONGCAPE]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_WeaponA_{0}", serial), m_iEquipID[(int)CEquipItem.EType.WEAPON]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_WeaponB_{0}", serial), m_iEquipID[(int)CEquipItem.EType.SHIELD]);
    MPlayerPrefab.SetInt(string.Format("PvpEnemy_Horse_{0}", serial), m_iEquipID[(int)CEquipItem.EType.RIDING]);
    MPlayerPrefab.Save();
  }

  private string m_sHeadTexture;
  public string sHeadTexture {
    get {
      // The icon is cached once it is found. While the table isn't ready or lacks the head ID,
      // each get retries the lookup and returns "human_001_h".
      if (m_sHeadTexture == null && CommonData.ReadyToUse && CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_iEquipID[(int)CEquipItem.EType.HEAD])) {
        m_sHeadTexture = CommonData.m_pItemTable.m_mapEntry[m_iEquipID[(int)CEquipItem.EType.HEAD]].m_sIcon;
      }
      return m_sHeadTexture == null ? "human_001_h" : m_sHeadTexture;
    }
  }
}
