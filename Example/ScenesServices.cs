// The example host's service scenes: the server's bonus events read by ServerActionChecker.
using System;
using System.Globalization;
using UnityEngine;

public static partial class Scenes
{
	// Touches ServerActionChecker.Instance, which fetches the game server's action rows; argument: the
	// server's time (e.g. 2026-06-01T12:00:00), the real clock without it, then `offline` to play without a network.
	// The outcome is printed.
	[Scene]
	static void ServerActions()
	{
		string time = Arg(0, null);
		GameServer.ServerTime = time == null ? (DateTime?)null : DateTime.Parse(time, CultureInfo.InvariantCulture);
		if (Arg(1, null) == "offline")
			DBCommon.IsConnectedToInternet = false;
		ServerActionChecker checker = ServerActionChecker.Instance;
		checker.fnCallback = delegate(bool active)
		{
			Debug.Log("[ServerActions] server time " + (time ?? "now") + ": " + (active ? "event on" : "no event"));
			Debug.Log("  Camelot " + Bonus(checker.Use_Camelot_Silver_Bonus, checker.Camelot_Silver_Bonus) + Bonus(checker.Use_Camelot_Exp_Bonus, checker.Camelot_Exp_Bonus) + Bonus(checker.Use_Camelot_Fp_Bonus, checker.Camelot_Fp_Bonus));
			Debug.Log("  Arena   " + Bonus(checker.Use_Arena_Silver_Bonus, checker.Arena_Silver_Bonus) + Bonus(checker.Use_Arena_Exp_Bonus, checker.Arena_Exp_Bonus) + Bonus(checker.Use_Arena_Fp_Bonus, checker.Arena_Fp_Bonus));
			Debug.Log("  Arena02 " + Bonus(checker.Use_Arena02_Silver_Bonus, checker.Arena02_Silver_Bonus) + Bonus(checker.Use_Arena02_Exp_Bonus, checker.Arena02_Exp_Bonus) + Bonus(checker.Use_Arena02_Fp_Bonus, checker.Arena02_Fp_Bonus));
			Debug.Log("  Pvp     " + Bonus(checker.Use_Pvp_Silver_Bonus, checker.Pvp_Silver_Bonus) + Bonus(checker.Use_Pvp_Exp_Bonus, checker.Pvp_Exp_Bonus) + Bonus(checker.Use_Pvp_Fp_Bonus, checker.Pvp_Fp_Bonus));
		};
	}

	// Silver, exp, fp: the multiplier and whether its bonus is on.
	static string Bonus(bool use, float value)
	{
		return string.Format(CultureInfo.InvariantCulture, " x{0:0.##} {1,-3}", value, use ? "on" : "off");
	}
}
