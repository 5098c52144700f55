/*
 * Fills the player's VIP panel each time it is enabled: the gauge fill, the current level with
 * charged rubies, the rubies still needed for the next level, and six level icons. Start caches
 * the child transforms, OnEnable starts SetInfo, and SetInfo reads everything from csMyInvenData,
 * so the panel shows the data as it stands at that moment.
 */
using System.Collections;
using UnityEngine;

public class csPopupMyVIP : MonoBehaviour
{
    private Transform m_ObjGauge;
    private Transform m_ObjNowVIP;
    private Transform m_ObjNeedVIP;

    private Transform m_objCircleVIP;

    private void Start()
    {
        // SetInfo uses all four cached transforms without null checks, so these children must
        // exist under the panel.
        m_ObjGauge = transform.FindChild("gauge");
        m_ObjNowVIP = transform.FindChild("now_vip");
        m_ObjNeedVIP = transform.FindChild("need_vip");
        m_objCircleVIP = m_ObjGauge.FindChild("circle_vips");
    }

    private void OnEnable()
    {
        StartCoroutine(SetInfo());
    }

    private IEnumerator SetInfo()
    {
        // Waits one frame because OnEnable runs before Start on the first activation, when the
        // cached transforms would still be null.
        yield return null;

        m_ObjGauge.GetComponent<UISlider>().value = csMyInvenData.VIP_LV_GAUGE;
        // Level 0 uses a text with only the charged ruby count; every other level also shows the
        // level number.
        m_ObjNowVIP.GetComponent<UILabel>().text = (csMyInvenData.VIP_LV == 0) ? string.Format(csLanguageMng.GetText("T_29"), csMyInvenData.RubyChargeCnt) : string.Format(csLanguageMng.GetText("T_30"), csMyInvenData.VIP_LV, csMyInvenData.RubyChargeCnt);
        int nNextLV = csMyInvenData.VIP_LV + 1;
        // The next level is capped at 6, the highest level this panel handles.
        if (nNextLV > 6) nNextLV = 6;
        // Rubies still missing, floored at 0. If VIPRubyNeedCnt(3) returned 500 and RubyChargeCnt
        // were 320, a level 2 player would see 180 needed for level 3.
        int nNeedRuby = csMyInvenData.VIPRubyNeedCnt(nNextLV) - csMyInvenData.RubyChargeCnt;
        if (nNeedRuby < 0) nNeedRuby = 0;
        m_ObjNeedVIP.GetComponent<UILabel>().text = string.Format(csLanguageMng.GetText("T_31"),nNeedRuby, nNextLV);

        // At level 6 there is no next level to reach, so the need label is hidden.
        if (csMyInvenData.VIP_LV == 6)
            m_ObjNeedVIP.gameObject.SetActive(false);
        else
            m_ObjNeedVIP.gameObject.SetActive(true);

        string sp_name1 = string.Empty;
        string sp_name2 = string.Empty;
        string sp_name3 = string.Empty;
        string sp_name4 = string.Empty;
        string sp_name5 = string.Empty;
        string sp_name6 = string.Empty;

        // Icons up to the current level use the _2 sprite and the rest use _1; at level 3, icons 1
        // to 3 get _2 and icons 4 to 6 get _1. A level outside 0 to 6 leaves all six names empty.
        switch (csMyInvenData.VIP_LV)
        {
            case 0:
                sp_name1 = "vip_gauge_icon1_1";
                sp_name2 = "vip_gauge_icon2_1";
                sp_name3 = "vip_gauge_icon3_1";
                sp_name4 = "vip_gauge_icon4_1";
                sp_name5 = "vip_gauge_icon5_1";
                sp_name6 = "vip_gauge_icon6_1";
                break;
            case 1:
                sp_name1 = "vip_gauge_icon1_2";
                sp_name2 = "vip_gauge_icon2_1";
                sp_name3 = "vip_gauge_icon3_1";
                sp_name4 = "vip_gauge_icon4_1";
                sp_name5 = "vip_gauge_icon5_1";
                sp_name6 = "vip_gauge_icon6_1";
                break;
            case 2:
                sp_name1 = "vip_gauge_icon1_2";
                sp_name2 = "vip_gauge_icon2_2";
                sp_name3 = "vip_gauge_icon3_1";
                sp_name4 = "vip_gauge_icon4_1";
                sp_name5 = "vip_gauge_icon5_1";
                sp_name6 = "vip_gauge_icon6_1";
                break;
            case 3:
                sp_name1 = "vip_gauge_icon1_2";
                sp_name2 = "vip_gauge_icon2_2";
                sp_name3 = "vip_gauge_icon3_2";
                sp_name4 = "vip_gauge_icon4_1";
                sp_name5 = "vip_gauge_icon5_1";
                sp_name6 = "vip_gauge_icon6_1";
                break;
            case 4:
                sp_name1 = "vip_gauge_icon1_2";
                sp_name2 = "vip_gauge_icon2_2";
                sp_name3 = "vip_gauge_icon3_2";
                sp_name4 = "vip_gauge_icon4_2";
                sp_name5 = "vip_gauge_icon5_1";
                sp_name6 = "vip_gauge_icon6_1";
                break;
            case 5:
                sp_name1 = "vip_gauge_icon1_2";
                sp_name2 = "vip_gauge_icon2_2";
                sp_name3 = "vip_gauge_icon3_2";
                sp_name4 = "vip_gauge_icon4_2";
                sp_name5 = "vip_gauge_icon5_2";
                sp_name6 = "vip_gauge_icon6_1";
                break;
            case 6:
                sp_name1 = "vip_gauge_icon1_2";
                sp_name2 = "vip_gauge_icon2_2";
                sp_name3 = "vip_gauge_icon3_2";
                sp_name4 = "vip_gauge_icon4_2";
                sp_name5 = "vip_gauge_icon5_2";
                sp_name6 = "vip_gauge_icon6_2";
                break;
        }

        // The icons are looked up by name under circle_vips on every call rather than cached.
        m_objCircleVIP.FindChild("circle_vip1").GetComponent<UISprite>().spriteName = sp_name1;
        m_objCircleVIP.FindChild("circle_vip2").GetComponent<UISprite>().spriteName = sp_name2;
        m_objCircleVIP.FindChild("circle_vip3").GetComponent<UISprite>().spriteName = sp_name3;
        m_objCircleVIP.FindChild("circle_vip4").GetComponent<UISprite>().spriteName = sp_name4;
        m_objCircleVIP.FindChild("circle_vip5").GetComponent<UISprite>().spriteName = sp_name5;
        m_objCircleVIP.FindChild("circle_vip6").GetComponent<UISprite>().spriteName = sp_name6;
    }
}
