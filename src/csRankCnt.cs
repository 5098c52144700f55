/*
 * Shows the player's rank chips, scaled by 1000 and formatted. Each frame it looks for a rank-chip
 * change event. When one is present it refreshes the label and deletes the event, so the refresh
 * runs once per change.
 */
using UnityEngine;

public class csRankCnt : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SetText();
    }

    void SetText()
    {
        GetComponent<UILabel>().text = csNumericaDef.GetCoinsToText(csMyInvenData.RANKCHIP_CNT * 1000m);
    }

    // Update is called once per frame
    void Update()
    {
        if (csEventMng.GetInstance().GetComponent<csEventMng>().IsEvent() &&
            csEventMng.GetInstance().GetComponent<csEventMng>().HaveEvent(csFlagDef.en_EVENT_KIND.CHIP_R_CHANGE))
        {
            SetText();
            csEventMng.GetInstance().GetComponent<csEventMng>().DeleteEvent(csFlagDef.en_EVENT_KIND.CHIP_R_CHANGE);
        }
    }
}
