using UnityEngine;

public class CUISystemMsg : MonoBehaviour
{
	public static void Popup(int id)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
