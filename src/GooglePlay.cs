using UnityEngine;

public class GooglePlay
{
	// PubKey can be modify at anytime.
	public static string PublicKey = string.Empty;
}
