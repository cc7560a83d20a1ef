using UnityEngine;

// A system message: the UI content text by id in the prompt's modal box; a tap anywhere closes it.
public class CUISystemMsg : MonoBehaviour
{
	public static void Popup(int id)
	{
		CUIPrompt.Popup(id);
	}
}
