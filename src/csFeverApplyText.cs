/*
 * Keeps this label in step with the fever state every frame. While fever is applied it shows the
 * fever percentage. Otherwise it prompts a touch once the gauge is full and the parent progress
 * bar has filled, and it is blank in every other case.
 */
using UnityEngine;

//***********************************************************************
// 피버 적용중 표시.
//***********************************************************************
public class csFeverApplyText : MonoBehaviour
{
    private UILabel m_ComVal;

    //*&&&&&&&&&&&&&&&&&&&&&*** 기본제어함수 ***&&&&&&&&&&&&&&&&&&&&&
    //*-----------------------------------------------------------------------
    void Start()
    {
        m_ComVal = GetComponent<UILabel>();
    }

    void Update()
    {
        if(csFeverGauge.FEVER_APPLY)
        {
            // With a zero or negative percent the label keeps whatever text it had before.
            if(csFeverData.FEVER_PERCENT > 0)
            {
                // The fraction is scaled to a percent, e.g. 0.25 becomes 25.
                int nPer = System.Convert.ToInt32(csFeverData.FEVER_PERCENT * 100);
                m_ComVal.text = "FEVER STAGE(" + nPer + "%)";
            }
        }
        else
        {
            if( csFeverData.GetGauge() == csFeverData.GetMaxGauge() && transform.parent.GetComponent<UIProgressBar>().value >= 1)
            {
                m_ComVal.text = "TOUCH TO FEVER";
            }
            else
            {
                m_ComVal.text = string.Empty;
            }
        }
    }
}
