/*
 * A UI content row: its id and its text in the current language.
 */
using UnityEngine;

public class CUIContentEntry
{
	public int m_iID;
	public string m_Text;
}
