using UnityEngine;

// Shape of an attack's hit range (BscFrameData.IP1).
public enum _EHIT_RANGE_TYPE
{
	HRT_INVALID = 0,
	HRT_ARC_EX = 1,
	HRT_FAN_EX = 2,
}
