using UnityEngine;

// Flags of an animation frame (BscFrameData.IP5).
public enum frameflag
{
	killoneself = 1,
}
