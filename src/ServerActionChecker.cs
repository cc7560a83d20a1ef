/*
 * Holds the current event bonus multipliers and their on/off flags for Camelot, Arena, Arena02 and
 * Pvp silver, exp and Fp rewards, fetched from the server. The Instance property creates the
 * object on first use and keeps it across scene loads; its Start sends the first query, and
 * QueryServerAction can repeat it. Each result first resets every value through ClearAllFlags. It
 * then applies the bonuses of each row whose window contains the server time given in that row,
 * and finally reports through fnCallback whether any row applied.
 */
using System;
using UnityEngine;

public class ServerActionChecker : MonoBehaviour
{
    static ServerActionChecker m_Instance = null;
    /// <summary>
    /// Created lazily on first access on a new GameObject that survives scene loads; creating it
    /// also leads to its Start and so to the first query.
    /// </summary>
    public static ServerActionChecker Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("ServerActionChecker");
                m_Instance = go.AddComponent<ServerActionChecker>();
                DontDestroyOnLoad(go);
            }

            return m_Instance;
        }
    }
    public bool Use_Camelot_Silver_Bonus;
    public bool Use_Camelot_Exp_Bonus;
    public bool Use_Camelot_Fp_Bonus;

    public bool Use_Arena_Silver_Bonus;
    public bool Use_Arena_Exp_Bonus;
    public bool Use_Arena_Fp_Bonus;

    public bool Use_Arena02_Silver_Bonus;
    public bool Use_Arena02_Exp_Bonus;
    public bool Use_Arena02_Fp_Bonus;

    public bool Use_Pvp_Silver_Bonus;
    public bool Use_Pvp_Exp_Bonus;
    public bool Use_Pvp_Fp_Bonus;

    public float Camelot_Silver_Bonus;
    public float Camelot_Exp_Bonus;
    public float Camelot_Fp_Bonus;

    public float Arena_Silver_Bonus;
    public float Arena_Exp_Bonus;
    public float Arena_Fp_Bonus;

    public float Arena02_Silver_Bonus;
    public float Arena02_Exp_Bonus;
    public float Arena02_Fp_Bonus;

    public float Pvp_Silver_Bonus;
    public float Pvp_Exp_Bonus;
    public float Pvp_Fp_Bonus;
    
    /// <summary>
    /// Called after each query with whether any fetched row covered the server's current time.
    /// </summary>
    public Action<bool> fnCallback;

    void Start()
    {
        QueryServerAction();
    }
    
    public void QueryServerAction()
    {
        K1DBRequest.QueryServerAction(_QueryResult);
    }

    /// <summary>
    /// Resets to the neutral state: every flag off and every multiplier 1, so a query with no
    /// active row leaves no bonus.
    /// </summary>
    public void ClearAllFlags()
    {
        Use_Camelot_Silver_Bonus = false;
        Use_Camelot_Exp_Bonus = false;
        Use_Camelot_Fp_Bonus = false;

        Use_Arena_Silver_Bonus = false;
        Use_Arena_Exp_Bonus = false;
        Use_Arena_Fp_Bonus = false;

        Use_Arena02_Silver_Bonus = false;
        Use_Arena02_Exp_Bonus = false;
        Use_Arena02_Fp_Bonus = false;

        Use_Pvp_Silver_Bonus = Use_Pvp_Exp_Bonus = Use_Pvp_Fp_Bonus = false;

        Camelot_Silver_Bonus = 1f;
        Camelot_Exp_Bonus = 1f;
        Camelot_Fp_Bonus = 1f;

        Arena_Silver_Bonus = 1f;
        Arena_Exp_Bonus = 1f;
        Arena_Fp_Bonus = 1f;
        
        Arena02_Silver_Bonus = 1f;
        Arena02_Exp_Bonus = 1f;
        Arena02_Fp_Bonus = 1f;

        Pvp_Silver_Bonus = 1f;
        Pvp_Exp_Bonus = 1f;
        Pvp_Fp_Bonus = 1f;
    }

    void _QueryResult(DBResultSet rs)
    {
        ClearAllFlags();

        // With no rows there is no event.
        if (rs.RowCount() == 0)
        {
            if (fnCallback != null)
                fnCallback(false);
            return;
        }

        bool bSuccess = false;
        // Rows that FetchRow cannot read are skipped.
        for (int i = 0; i < rs.RowCount(); i++)
        {
            if (rs.FetchRow() == false)
                continue;

            string csDate = rs.GetFieldString(1);
            string ceDate = rs.GetFieldString(2);
            string csTime = rs.GetFieldString(3);
            string ceTime = rs.GetFieldString(4);

            // These locals shadow the fields of the same name, which is why the update calls below
            // use this.
            float Camelot_Silver_Bonus = (float)rs.GetFieldDouble(5);
            float Camelot_Exp_Bonus = (float)rs.GetFieldDouble(6);
            float Camelot_Fp_Bonus = (float)rs.GetFieldDouble(7);
            
            float Arena_Silver_Bonus = (float)rs.GetFieldDouble(8);
            float Arena_Exp_Bonus = (float)rs.GetFieldDouble(9);
            float Arena_Fp_Bonus = (float)rs.GetFieldDouble(10);

            float Arena02_Silver_Bonus = (float)rs.GetFieldDouble(11);
            float Arena02_Exp_Bonus = (float)rs.GetFieldDouble(12);
            float Arena02_Fp_Bonus = (float)rs.GetFieldDouble(13);

            string s_day = rs.GetFieldString(14);
            string s_hour = rs.GetFieldString(15);

            float Pvp_Silver_Bonus = (float)rs.GetFieldDouble(16);
            float Pvp_Exp_Bonus = (float)rs.GetFieldDouble(17);
            float Pvp_Fp_Bonus = (float)rs.GetFieldDouble(18);

            // Each date and time are joined with a space and parsed with DateTime.Parse. A field
            // it cannot parse throws out of this handler, so fnCallback is not called.
            DateTime start = System.DateTime.Parse(csDate + " " + csTime);
            DateTime end = System.DateTime.Parse(ceDate + " " + ceTime);

            // The current time comes from the row's own day and hour fields, not from the device
            // clock.
            DateTime now = System.DateTime.Parse(s_day + " " + s_hour);

            // Both bounds are exclusive. Any active row makes the outcome true.
            if (now.CompareTo(start) > 0 && now.CompareTo(end) < 0)
            {
                // Each active row overwrites all twelve multipliers and their flags, so when
                // several rows are active the last one wins, even for a bonus it sets to 1.
                _UpdateValue(Camelot_Silver_Bonus, ref this.Camelot_Silver_Bonus, ref this.Use_Camelot_Silver_Bonus);
                _UpdateValue(Camelot_Exp_Bonus, ref this.Camelot_Exp_Bonus, ref this.Use_Camelot_Exp_Bonus);
                _UpdateValue(Camelot_Fp_Bonus, ref this.Camelot_Fp_Bonus, ref this.Use_Camelot_Fp_Bonus);
                
                _UpdateValue(Arena_Silver_Bonus, ref this.Arena_Silver_Bonus, ref this.Use_Arena_Silver_Bonus);
                _UpdateValue(Arena_Exp_Bonus, ref this.Arena_Exp_Bonus, ref this.Use_Arena_Exp_Bonus);
                _UpdateValue(Arena_Fp_Bonus, ref this.Arena_Fp_Bonus, ref this.Use_Arena_Fp_Bonus);

                _UpdateValue(Arena02_Silver_Bonus, ref this.Arena02_Silver_Bonus, ref this.Use_Arena02_Silver_Bonus);
                _UpdateValue(Arena02_Exp_Bonus, ref this.Arena02_Exp_Bonus, ref this.Use_Arena02_Exp_Bonus);
                _UpdateValue(Arena02_Fp_Bonus, ref this.Arena02_Fp_Bonus, ref this.Use_Arena02_Fp_Bonus);

                _UpdateValue(Pvp_Silver_Bonus, ref this.Pvp_Silver_Bonus, ref this.Use_Pvp_Silver_Bonus);
                _UpdateValue(Pvp_Exp_Bonus, ref this.Pvp_Exp_Bonus, ref this.Use_Pvp_Exp_Bonus);
                _UpdateValue(Pvp_Fp_Bonus, ref this.Pvp_Fp_Bonus, ref this.Use_Pvp_Fp_Bonus);
                
                bSuccess = true;
            }
        }

        if (fnCallback != null)
            fnCallback(bSuccess);
    }

    /// <summary>
    /// Clamps to the range 1 to 3: 0.5 becomes 1, 2.5 stays 2.5, and 4 becomes 3.
    /// </summary>
    private float _LimitRangeValue(float fValue)
    {
        if (fValue < 1f)
            fValue = 1f;
        else if (fValue > 3f)
            fValue = 3f;
        return fValue;
    }

    /// <summary>
    /// Returns true only for values above 1 and at most 3. float.Epsilon is the smallest positive
    /// float, so only exactly 1 counts as equal to 1. For example, 1.5 and 3 give true, while 1,
    /// 0.8 and 3.5 give false.
    /// </summary>
    private bool _CheckAction(float fValue)
    {
        if (fValue < 1f)
            return false;
        else if (Math.Abs(fValue - 1f) < float.Epsilon)
            return false;
        else if (fValue > 3f)
            return false;
        return true;
    }

    /// <summary>
    /// The flag and the value are set independently. A bonus of 3.5 leaves the multiplier at 3 with
    /// the flag false, and 0.8 gives multiplier 1 with the flag false.
    /// </summary>
    private void _UpdateValue(float val, ref float fRefValue, ref bool bAction)
    {
        bAction = _CheckAction(val);
        fRefValue = _LimitRangeValue(val);
    }
}
