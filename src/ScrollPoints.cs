using UnityEngine;

// 아이템 스크롤 포인트
public class ScrollPoints : MonoBehaviour
{
    // gui depth
    public int guiDepth;

    // 아이템 최대 갯수
    public int m_iMaxPoint = 10;
    // 스크롤 텍스쳐들
    public Texture[] TScrollPoints;
    // 위치
    public Vector2 m_Position;


    // 임시 위치
    Vector2 m_TempPos;

    // 현재 포인트 인덱스
    public int m_iPointIndex;
    
    // 현재 아이템 인덱스
    public int m_iItemIndex;

    // 아이템 총 갯수
    public int m_iMaxItemCount = 10;


    // 파괴시 실행되는 함수
    void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    // 화면 그리기
    void OnGUI()
    {
        GUI.depth = guiDepth;
        GUI.matrix = CUICommon.GUIMatrix;

        // The cursor starts at m_Position on every draw, so the layout never builds up across
        // frames.
        m_TempPos = m_Position;

        // 위
        CUICommon.DrawTexture(TScrollPoints[0], m_Position);

        // 임시 위치
        m_TempPos.y += TScrollPoints[0].height;

        // The loop stops only on equality, so a negative m_iMaxPoint never ends it.
        for (int i = 0; i != m_iMaxPoint; ++i)
        {
            if( i == m_iPointIndex)
            {
                // 스크롤 핀
                CUICommon.DrawTexture(TScrollPoints[2], m_TempPos);
                m_TempPos.y += TScrollPoints[2].height;
            }
            else
            {
                // 스크롤 선
                CUICommon.DrawTexture(TScrollPoints[1], m_TempPos);
                m_TempPos.y += TScrollPoints[1].height;
            }

        }

        // 아래
        CUICommon.DrawTexture(TScrollPoints[3], m_TempPos);
    }

    // 재설정
    public void Reset(int max_point, int max_item_count, int item_index)
    {
        m_iMaxPoint = max_point;
        m_iMaxItemCount = max_item_count;
        
        SetFocusItem(item_index);
    }

    // 포커스 아이템들 설정
    public void SetFocusItem(int item_index)
    {
        m_iItemIndex = item_index;

        if (m_iMaxItemCount > m_iMaxPoint)
        {
            // Scales the item index onto the segment range with integer division, truncating
            // toward zero. Example: item 37 of 100 items over 10 segments gives 37*10/100 = 3.
            m_iPointIndex = m_iItemIndex * m_iMaxPoint / m_iMaxItemCount;

            // An item index at or past the item count would scale to m_iMaxPoint or beyond, so the
            // marker is held on the last segment.
            if (m_iPointIndex >= m_iMaxPoint)
            {
                m_iPointIndex = m_iMaxPoint-1;
            }
        }
        else
        {
            // With no more items than segments, each item has its own segment and the index is
            // used unscaled.
            m_iPointIndex = m_iItemIndex;
        }
    }
}
