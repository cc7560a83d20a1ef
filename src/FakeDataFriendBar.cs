using UnityEngine;

public class FakeDataFriendBar : MonoBehaviour
{

    /// <summary>
    /// Inspector-set values for one sample friend bar.
    /// </summary>
    public string m_strName;
    public int m_ExpValue;
    public int m_FriendshipValue;
    public int m_LevelValue;

	// Use this for initialization
	void Start () 
    {
	}

	// Update is called once per frame
	void Update () 
    {	
	}	
}
