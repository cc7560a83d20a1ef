using UnityEngine;

public class FakeDataDailyLine : MonoBehaviour
{

    /// <summary>
    /// Per-day completion flags set in the inspector for friend-page test data.
    /// </summary>
    public bool m_bIsCompleteDay1;
    public bool m_bIsCompleteDay2;
    public bool m_bIsCompleteDay3;
    public bool m_bIsCompleteDay4;
    public bool m_bIsCompleteDay5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
