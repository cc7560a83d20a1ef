/*
 * Reads a reward row: column 0 holds JSON text, whose current-language value, or its "ENG" value,
 * becomes the name. Columns 1 to 3 fill gem, honor and silver, which are copied into money in that
 * order.
 */
using UnityEngine;
using siderite;

public class PvpReward {
  
  public PvpReward(DBResultSet rs) {
    CJsonValue data = new CJsonValue(rs.GetFieldString(0));
    name = data.Get<string>(MutiLanguage.GetCurLanguage(), data.Get<string>("ENG"));
    money[0] = gem = rs.GetFieldInt(1);
    money[1] = honor = rs.GetFieldInt(2);
    money[2] = silver = rs.GetFieldInt(3);
  }

  public string name {
    get;
    private set;
  }

  public int gem {
    get;
    private set;
  }

  public int honor {
    get;
    private set;
  }

  public int silver {
    get;
    private set;
  }

  public int[] money = new int[3];
}
