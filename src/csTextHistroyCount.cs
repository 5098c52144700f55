/*
 * Label showing how many history results have one choice. Start picks the choice from the parent
 * name, and Update refreshes the count whenever the total history count changes.
 */
using UnityEngine;

public class csTextHistroyCount : MonoBehaviour
{
    private csFlagDef.en_BAT_CHOICE m_enKind;
    private int nTotalCnt = -1;

    //*&&&&&&&&&&&&&&&&&&&&&*** 기본제어함수 ***&&&&&&&&&&&&&&&&&&&&&
    //*-----------------------------------------------------------------------
    void Start()
    {
        // The names are checked in order. A parent matching none of them leaves m_enKind at the
        // enum's default value.
        if      (transform.parent.name.Contains("p_info"))
            m_enKind = csFlagDef.en_BAT_CHOICE.PLAYER;
        else if (transform.parent.name.Contains("b_info"))
            m_enKind = csFlagDef.en_BAT_CHOICE.BANKER;
        else if (transform.parent.name.Contains("t_info"))
            m_enKind = csFlagDef.en_BAT_CHOICE.TIE;
    }

    void Update()
    {
        // Starts at -1, so the first frame always writes the count, even when the history is
        // empty.
        if (nTotalCnt != csHistoryData.GetTotalCount())
        {
            nTotalCnt = csHistoryData.GetTotalCount();
            GetComponent<UILabel>().text = csHistoryData.GetChoiceCount(m_enKind).ToString();
        }
    }
}
